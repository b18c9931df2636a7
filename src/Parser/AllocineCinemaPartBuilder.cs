/*
 * Holds a Cinema object alongside the driver and url kept by GenericBuilder, and exposes it
 * read-only; Build has an empty body, so calling it loads no page and changes nothing.
 */
using Common.SharedObject.Cinemas;
using OpenQA.Selenium;

namespace CineBot.Parser
{
    public class AllocineCinemaPartBuilder : GenericBuilder
    {
        protected Cinema _cinema;
        public AllocineCinemaPartBuilder(IWebDriver driver, string url, Cinema cinema) : base(driver, url)
        {
            _cinema = cinema;
        }

        /// <summary>
        /// Exposes the Cinema passed to the constructor.
        /// </summary>
        public Cinema Cinema
        {
            get { return _cinema; }
        }
        public override void Build()
        {
        }
    }
}
