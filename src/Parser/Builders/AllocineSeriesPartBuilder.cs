/*
 * Abstract base for driver-backed page builders that fill in one shared Series object, passed in
 * at construction and exposed read-only through Series.
 */
using OpenQA.Selenium;
using Common.SharedObject.ESeries;
namespace CineBot.Parser.Builders
{
    public abstract class AllocineSeriesPartBuilder : GenericBuilder
    {
        protected Series _series;

        public AllocineSeriesPartBuilder(IWebDriver driver, string url, Series series) : base(driver, url)
        {
            _series = series;
        }

        public Series Series => _series;
    }
}
