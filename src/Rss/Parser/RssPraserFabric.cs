/*
 * Maps four feed kinds to factories that each build a new parser around one shared logger; callers
 * reach the single Instance and call Get.
 */
using Evrifen.Rss.Parser;
using Evrifen.Teamcity.Loggers;
using System;
using System.Collections.Generic;

namespace CineBot.Rss.Parser
{
    public class RssPraserFabric : Dictionary<RssParserType, Func<RssParser>>
    {
        private static readonly IProviderLogger Logger = new TeamcityLogger(NLog.LogManager.GetCurrentClassLogger());

        private RssPraserFabric()
        {
            Add(RssParserType.news,() => new AllocineNewsRssParser(Logger));
            Add(RssParserType.trailer, () => new AllocineTrailerRssParser(Logger));
            Add(RssParserType.moviesThisWeek, () => new AllocineMoviesThisWeekRssParser(Logger));
            Add(RssParserType.moviesAlwaysProjected, () => new AllocineMoviesAlwaysProjectedRssParser(Logger));
        }

        public RssParser Get(RssParserType type)
        {
            // Each call runs the factory, so it returns a new parser every time; an unregistered
            // type makes the indexer throw KeyNotFoundException.
            return this[type]();
        }
        public static RssPraserFabric Instance { get; } = new RssPraserFabric();
    }
}
