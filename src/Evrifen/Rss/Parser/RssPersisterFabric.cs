/*
 * Maps each RSS parser type to a factory that wraps parsed models in the matching persister;
 * callers go through Instance and Get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Persisters;
using CineBot.Rss.Parser;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ENews;

namespace Evrifen.Rss.Parser
{
    public class RssPersisterFabric : Dictionary<RssParserType, Func<List<IRssParserModel>, Persister>>
    {
        /// <summary>
        /// Created once; the private constructor keeps it the only instance.
        /// </summary>
        public static RssPersisterFabric Instance { get; } = new RssPersisterFabric();

        private RssPersisterFabric()
        {
            Add(RssParserType.news, (List<IRssParserModel> models) =>
            {
                // 'as' turns a model of another type into null instead of throwing, and Select is
                // lazy, so no cast runs until the sequence is enumerated.
                return new NewsPersister(models.Select(a => a as News));
            });

            Add(RssParserType.trailer, (List<IRssParserModel> models) =>
            {
                return new TrailerPersister(models.Select(a => a as Trailer));
            });

            Add(RssParserType.moviesThisWeek, (List<IRssParserModel> models) =>
            {
                // Both projected-movie types share one persister class, told apart by the
                // MovieProjectedType passed in.
                return new ProjectedMoviePersister(
                    MovieProjectedType.thisWeek, 
                    models.Select(a => a as ProjectedMovie));
            });

            Add(RssParserType.moviesAlwaysProjected, (List<IRssParserModel> models) =>
            {
                return new ProjectedMoviePersister(
                    MovieProjectedType.always, 
                    models.Select(a => a as ProjectedMovie));
            });
        }

        public Persister Get(RssParserType type, List<IRssParserModel> models)
        {
            // A type with no registered factory makes the indexer throw KeyNotFoundException.
            return this[type](models);
        }
    }
}
