/*
 * Singleton map from parser type to a builder constructor, so the parser can get a fresh builder
 * for each feed entry by its type.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Syndication;
using CineBot.Rss.Parser;

namespace CineBot.Rss.ModelFactory
{
    public class RssFactoryFabric : Dictionary<RssParserType, Func<SyndicationItem, RssModelBuilder>>
    {
        private RssFactoryFabric()
        {
            this.Add(RssParserType.news, item => new NewsRssBuilder(item));
            Add(RssParserType.trailer, item => new TrailerRssBuilder(item));
            Add(RssParserType.moviesThisWeek, item => new MoviesThisWeekRssBuilder(item));
            Add(RssParserType.moviesAlwaysProjected, item => new MoviesAlwaysProjectedRssBuilder(item));
        }

        private static readonly RssFactoryFabric instance = new RssFactoryFabric();

        public static RssFactoryFabric Instance => instance;

        public RssModelBuilder Get(RssParserType type, SyndicationItem item)
        {
            // Throws KeyNotFoundException for a type with no registered builder. Each call creates
            // a new builder.
            return this[type](item);
        }
    }
}
