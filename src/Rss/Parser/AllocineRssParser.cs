/*
 * Shared feed parser: after the base parse, it builds a model for each feed item with the builder
 * for the given type, keeps the valid ones, then hands them to a persister for that type.
 */
using System.Collections.Generic;
using CineBot.Rss.ModelFactory;
using Common.SharedObject;
using Evrifen.Rss.Parser;
using Evrifen.Teamcity.Loggers;

namespace CineBot.Rss.Parser
{
    public abstract class AllocineRssParser : RssParser
    {
        private readonly List<IRssParserModel> _models;

        protected AllocineRssParser(IProviderLogger logger) : base(logger)
        {
            _models = new List<IRssParserModel>();
        }

        public void Parse(RssParserType type)
        {
            // Runs before the loop, which reads Feed.
            base.Parse();

            foreach (var syndicationItem in Feed.Items)
            {
                var builder = RssFactoryFabric.Instance.Get(type, syndicationItem);
                Logger.Info($"Build for {syndicationItem.Title?.Text}...");

                builder.Build();
                // Invalid items are logged and skipped, not persisted.
                if (builder.IsValidate())
                {
                    Logger.Info($"{syndicationItem.Title?.Text} is validate.");
                    _models.Add(builder.Model);
                }
                else
                {
                    Logger.Warning($"{syndicationItem.Title?.Text} is not validate.");
                }
            }

            var persister = RssPersisterFabric.Instance.Get(type, _models);
            // Persist runs only when the persister reports it is ready; otherwise nothing is
            // persisted and an error is logged.
            if (persister.IsReady())
            {
                persister.Persist();
                Logger.Info("Persist");
            }
            else
            {
                Logger.Error("Some error occur. data isn't ready to persist.");
            }
        }
    }
}
