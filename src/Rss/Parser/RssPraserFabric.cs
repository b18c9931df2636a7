using Evrifen.Rss.Parser;
using System;
using System.Collections.Generic;

namespace CineBot.Rss.Parser
{
    public class RssPraserFabric : Dictionary<RssParserType, Func<RssParser>>
    {
        private RssPraserFabric()
        {
            // Add throws on a duplicate key, so each RssParserType can be registered only once.
            Add(RssParserType.news,() => new AllocineNewsRssParser());
            Add(RssParserType.trailer, () => new AllocineTrailerRssParser());
            Add(RssParserType.moviesThisWeek, () => new AllocineMoviesThisWeekRssParser());
            Add(RssParserType.moviesAlwaysProjected, () => new AllocineMoviesAlwaysProjectedRssParser());
        }

        public RssParser Get(RssParserType type)
        {
            // Throws KeyNotFoundException for a type with no registered factory; each call invokes
            // the factory, so every caller gets a new parser rather than a shared one.
            return this[type]();
        }
        public static RssPraserFabric Instance { get; } = new RssPraserFabric();
    }
}
