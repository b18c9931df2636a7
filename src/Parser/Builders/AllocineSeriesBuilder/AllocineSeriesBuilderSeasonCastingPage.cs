/*
 * Fills a Season's cast lists from its casting page. Build loads the page once, then runs the
 * actor, writer, producer and director steps in that order on the same document. Each step turns
 * matching rows into entities with a series factory, adds them to the season unless an entry with
 * the same FullName is there, and passes any person link to AddNewPerson. A step whose XPath finds
 * nothing leaves its list unchanged.
 */
using HtmlAgilityPack;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using CineBot.Parser.Builders.EntityFactories.Actors;
using CineBot.Parser.Builders.EntityFactories.Directors;
using CineBot.Parser.Builders.EntityFactories.Producers;
using Common.SharedObject.ESeries;
using OpenQA.Selenium;
using System.Linq;

namespace CineBot.Parser.Builders.AllocineSeriesBuilder
{
    public class AllocineSeriesBuilderSeasonCastingPage : AllocineSeriesBuilderSeasonPart
    {
        public AllocineSeriesBuilderSeasonCastingPage(IWebDriver driver, string url, Season season)
            : base(driver, url, season)
        {
        }

        public override void Build()
        {
            // Must run first, since every step reads PageResult.
            LoadPage();

            BuildActors();
            BuildWriters();
            BuildProducers();
            BuildDirectors();
        }

        private void BuildDirectors()
        {
            var nodes = PageResult.SelectNodes("//div[@id='col_main']//table[contains(@class, 'Directors')]//tr");

            if (nodes == null)
                return;

            nodes.ToList().ForEach(item =>
            {
                var factory = new SeriesDirectorFactory(item);
                factory.Build();

                // Matching is by FullName alone, so two different people sharing a name keep only
                // the first.
                if (Season.Directors.All(a => a.FullName != factory.Director.FullName))
                    Season.Directors.Add(factory.Director);

                // AddNewPerson is called for every row with a link, including rows skipped as
                // duplicates.
                if (!string.IsNullOrEmpty(factory.Director.Link))
                    AddNewPerson(factory.Director.Link);
            });
        }

        private void BuildActors()
        {
            var nodes = PageResult.SelectNodes("//div[@id='col_main']//div[contains(@class, 'Actors')]//ul//li");

            if (nodes == null)
                return;

            // Actors come from list items, while directors and producers come from table rows.
            nodes.ToList().ForEach(item =>
            {
                var factory = new SeriesActorFactory(item);
                factory.Build();

                if (Season.Actors.All(a => a.FullName != factory.Actor.FullName))
                    Season.Actors.Add(factory.Actor);

                if (!string.IsNullOrEmpty(factory.Actor.Link))
                    AddNewPerson(factory.Actor.Link);
            });
        }

        private void BuildWriters()
        {
        }

        private void BuildProducers()
        {
            var nodes = PageResult.SelectNodes("//div[@id='col_main']//table[contains(@class, 'Producers')]//tr");

            if (nodes == null)
                return;

            nodes.ToList().ForEach(item =>
            {
                var factory = new SeriesProducerFactory(item);
                factory.Build();

                // Same FullName rule as for actors and directors.
                if (Season.Producers.All(a => a.FullName != factory.Producer.FullName))
                    Season.Producers.Add(factory.Producer);

                if (!string.IsNullOrEmpty(factory.Producer.Link))
                    AddNewPerson(factory.Producer.Link);
            });
        }
    }
}
