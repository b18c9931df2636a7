/*
 * Builds series photos by reusing the film photo-part logic with a series-specific actor factory
 * and a photo-list XPath.
 */
using CineBot.Parser.Builders.EntityFactories.Actors;
using EFilm = Common.SharedObject.ESeries.Series;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesPhotoPartBuilder : AllocineFilmPhotoPartBuilder
    {
        /// <summary>
        /// The same object passed to the base, kept typed as a series.
        /// </summary>
        public EFilm Series;

        public AllocineSeriesPhotoPartBuilder(IWebDriver driver, string url, EFilm series) : base(driver, url, series)
        {
            Series = series;
        }

        public override void Build()
        {
            this.Build(typeof(SeriesActorFactory), "//div[@id='col_main']//div[contains(@class, 'list_photo')]//ul//li");
        }
    }
}
