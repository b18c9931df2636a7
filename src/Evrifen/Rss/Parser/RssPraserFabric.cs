/*
 * Maps each parser type to a constructor for its Allocine feed parser, keyed by the same enum as
 * RssFactoryFabric. The single table lives in Instance.
 */
using System.Collections.Generic;

namespace Evrifen.Rss.Parser
{
    public class RssPraserFabric : Dictionary<RssParserType, System.Func<RssParser>> 
    {
        private RssPraserFabric()
        {
            Add(RssParserType.news, () => new AllocineNewsRssParser());
            Add(RssParserType.trailer, () => new AllocineTrailerRssParser());
            Add(RssParserType.moviesThisWeek, () => new AllocineMoviesThisWeekRssParser());
            Add(RssParserType.moviesAlwaysProjected, () => new AllocineMoviesAlwaysProjectedRssParser());
        }

        /// <summary>
        /// Creates a new parser on every call, so no parser state carries between runs.
        /// </summary>
        public RssParser Get(RssParserType type)
        {
            return this[type]();
        }

        public static RssPraserFabric Instance { get; } = new RssPraserFabric();
    }
}
