/*
 * Series variant of the film photo part builder: it keeps the Series in its own field and builds
 * with SeriesActorFactory over list items of the col_main photo list.
 */
using Common.SharedObject.ESeries;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    public class AllocineSeriesPhotoPartBuilder : AllocineFilmPhotoPartBuilder
    {
        public Series Series;

        public AllocineSeriesPhotoPartBuilder(IWebDriver driver, string url, Series series)
            : base(driver, url, series)
        {
            Series = series;
        }

        public override void Build()
        {
            Build(typeof(SeriesActorFactory), "//div[@id='col_main']//div[contains(@class, 'list_photo')]//ul//li");
        }
    }
}
