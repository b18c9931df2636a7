/*
 * Fills an episode's writers and directors. It asks the persons-episode builder, resolved with
 * this builder's logger, for each role in turn on the same page node, writers first.
 */
using System;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;
using System.Linq;
using Unity;
using Unity.Lifetime;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineParticipantsBuilder : IItemEpisodeBuilder
    {
        private readonly IProviderLogger _logger;
        private readonly IPersonsEpisodeBuilder _personsEpisodeBuilder;


        public AllocineParticipantsBuilder(IProviderLogger logger)
        {
            _logger = logger;
            var loggerParameter = new ParameterOverride("logger", logger);
            var container = Container.UnityContainerWebParser.GetContainer();
            _personsEpisodeBuilder = container.Resolve<IPersonsEpisodeBuilder>(loggerParameter);
        }

        public void Build(IWebDriver driver, HtmlNode node, Episode episode, string url)
        {
           
            // Only the episode is checked; the node and driver are passed to the persons builder
            // as given.
            if (episode == null)
            {
                throw new ArgumentNullException(nameof(episode));
            }

            _logger.Info("Build writers...");
            var writters = _personsEpisodeBuilder.Build(driver, node, url, CastingSkillLabels.Writer);
            // A role is replaced only when the builder returns at least one person and every
            // person reports complete. A null or empty result, or a single incomplete person,
            // leaves the episode's current list untouched.
            if (writters?.Any() == true)
            {
                if (writters.All(a => a.IsComplete()))
                {
                    episode.Writers = writters.Select(a => new Writer(a)
                                              ).ToList();
                }
            }

            _logger.Info("Build Directors...");
            var directors = _personsEpisodeBuilder.Build(driver, node, url, CastingSkillLabels.Director);
            if (directors?.Any() == true)
            {
                if (directors.All(a => a.IsComplete()))
                {
                    episode.Directors = directors.Select(a => new Director(a)
                    ).ToList();
                }
            }
        }
    }
}
