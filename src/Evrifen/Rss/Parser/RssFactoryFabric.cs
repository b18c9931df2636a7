/*
 * Maps each parser type to a constructor for its feed-item factory, so a caller with a type and a
 * SyndicationItem gets the matching RssModelFactory. The table is filled once in the private
 * constructor and shared through Instance. Each Get creates a new, unbuilt factory, and the caller
 * must call Build on it.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Syndication;
using CineBot.Rss.ModelFactory;

namespace Evrifen.Rss.Parser
{
    public class RssFactoryFabric : Dictionary<RssParserType, Func<SyndicationItem, RssModelFactory>>
    {
        private RssFactoryFabric()
        {
            Add(RssParserType.news, item => new NewsRssFactory(item));
            Add(RssParserType.trailer, item=> new TrailerRssFactory(item));
            Add(RssParserType.moviesThisWeek, item => new MoviesThisWeekRssFactory(item));
            Add(RssParserType.moviesAlwaysProjected, item => new MoviesAlwaysProjectedRssFactory(item));
        }

        public static RssFactoryFabric Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// A value outside the four registered keys makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public RssModelFactory Get(RssParserType type, SyndicationItem item)
        {
            return this[type](item);
        }

        private static readonly RssFactoryFabric instance = new RssFactoryFabric();
    }

    public enum RssParserType
    {
        news, 
        trailer, 
        moviesThisWeek, 
        moviesAlwaysProjected
    }
}
