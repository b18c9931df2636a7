/*
 * Fills a Series from its casting page by binding the film casting steps to series factories and
 * XPath patterns inside col_main. After the base steps it adds creators, which are read with
 * CreatorFactory directly rather than through the fabric. Writers are not collected.
 */
namespace CineBot.Parser
{
    using System.Linq;

    using MoreLinq;

    using CineBot.Parser.Builders;

    using Common.SharedObject.ESeries;

    using HtmlAgilityPack;

    using OpenQA.Selenium;

    public class AllocineSeriesBuilderCastingPage : AllocineBuilderFilmCastingPage
    {
        /// <summary>
        /// The same object that was passed to the base as the film, kept with its Series type so
        /// Creators can be reached.
        /// </summary>
        public Series Series;

        public AllocineSeriesBuilderCastingPage(IWebDriver driver, string url, Series series)
            : base(driver, url, series)
        {
            this.Series = series;
        }

        /// <summary>
        /// Creators are read after the base steps, on the page that base.Build loaded.
        /// </summary>
        public override void Build()
        {
            base.Build();
            this.BuildCreators();
        }

        protected override void BuildDirectors()
        {
            this.BuildDirectors(typeof(SeriesDirectorFactory), "//div[@id='col_main']//table[contains(@class, 'Directors')]//tr");
        }

        protected override void BuildActors()
        {
            BuildActors(typeof(SeriesActorFactory), "//div[@id='col_main']//div[contains(@class, 'Actors')]//ul//li");
        }

        protected override void BuildProducers()
        {
            BuildProducers(typeof(SeriesProducerFactory), "//div[@id='col_main']//table[contains(@class, 'Producers')]//tr");
        }

        /// <summary>
        /// Unlike the base helpers, this does not reset Creators, so it appends to what is there;
        /// creators are deduplicated by FullName and get no AddNewPerson lookup.
        /// </summary>
        private void BuildCreators()
        {
            var creators = this.PageResult.SelectNodes("//div[@id='col_main']//div[contains(@class, 'Creator')]//ul//li");
            if (creators == null) return;
            creators.ToList().ForEach(item =>
            {
                var factory = new CreatorFactory(item);
                factory.Build();
                if (this.Series.Creators.All(a => a.FullName != factory.Creator.FullName))
                {
                    this.Series.Creators.Add(factory.Creator);
                }
            });
        }

        protected override void BuildWriters()
        {
        }
    }
}
