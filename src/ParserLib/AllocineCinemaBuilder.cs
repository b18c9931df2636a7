/*
 * Builder holding a driver, a url and a protected Cinema field; Build has an empty body, so it
 * neither loads a page nor sets Cinema.
 */
using Common.SharedObject.Cinemas;
using OpenQA.Selenium;

namespace CineBot.ParserLib
{
    public class AllocineCinemaBuilder : Parser.GenericBuilder
    {
        protected Cinema Cinema;

        public AllocineCinemaBuilder(IWebDriver driver, string url) : base(driver, url) { }

        public override void Build()
        {
        }
    }
}
