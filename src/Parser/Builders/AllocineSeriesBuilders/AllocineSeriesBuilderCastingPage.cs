/*
 * Parses a series casting page by reusing the film casting page builder. Directors, actors and
 * producers are read with series-specific XPaths and factories, and the series creators are added
 * afterwards. The writers step does nothing on this page. Everything is written into the Series
 * passed to the constructor, which the base builder also receives.
 */
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using CineBot.Parser.Builders.EntityFactories;
using CineBot.Parser.Builders.EntityFactories.Directors;
using MoreLinq;
using OpenQA.Selenium;
using System.Linq;
using HtmlAgilityPack;
using Common.Containers;
using CineBot.Container;
using CineBot.Parser.Builders.EntityFactories.Actors;
using CineBot.Parser.Builders.EntityFactories.Producers;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesBuilderCastingPage : AllocineBuilderFilmCastingPage
    {
        public Series Series;

        public AllocineSeriesBuilderCastingPage(IWebDriver driver, string url, Series series) : base(driver, url, series)
        {
            Series = series;
        }

        public override void Build()
        {
            base.Build();
            BuildCreators();
        }

        protected override void BuildDirectors()
        {
            BuildDirectors(typeof(SeriesDirectorBuilder), "//div[@id='col_main']//table[contains(@class, 'Directors')]//tr");
        }

        protected override void BuildActors()
        {
            BuildActors(typeof(SeriesActorFactory), "//div[@id='col_main']//div[contains(@class, 'Actors')]//ul//li");
        }

        protected override void BuildProducers()
        {
            BuildProducers(typeof(SeriesProducerFactory), "//div[@id='col_main']//table[contains(@class, 'Producers')]//tr");
        }

        private void BuildCreators()
        {
            // Each creator list item goes through its own factory, and a missing list leaves the
            // creators as they are.
            var creatorsNode = PageResult.SelectNodes("//div[@id='col_main']//div[contains(@class, 'Creator')]//ul//li");
            if (creatorsNode == null) return;

            creatorsNode.ToList().ForEach(item =>
                  {
                      var creatorFactory = new CreatorFactory(item, Series);
                      creatorFactory.Build();

                     // A creator whose FullName is already on the series is not added again, so
                     // repeated runs or repeated items keep one entry per name.
                     if (Series.Creators.All(a => a.FullName != creatorFactory.Creator.FullName))
                     {
                         Series.Creators.Add(creatorFactory.Creator);
                     }
                  });
        }

        protected override void BuildWriters()
        {
        }
    }
}
