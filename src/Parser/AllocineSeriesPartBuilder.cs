/*
 * Base for builders that fill parts of one shared Series. It stores the Series given at
 * construction and exposes it read-only to subclasses and callers.
 */
namespace CineBot.Parser
{
    using Common.SharedObject;
    using Common.SharedObject.ESeries;

    using OpenQA.Selenium;

    public class AllocineSeriesPartBuilder : GenericBuilder
    {
        protected Series _series;

        public AllocineSeriesPartBuilder(IWebDriver driver, string url, Series series)
            : base(driver, url)
        {
            _series = series;
        }

        public Series Series
        {
            get
            {
                return _series;
            }
        }
    }
}
