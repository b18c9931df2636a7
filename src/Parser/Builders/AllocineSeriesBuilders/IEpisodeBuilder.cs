/*
 * Declares building an episode from the page at a URL through a Selenium driver.
 */
using Common.SharedObject.ESeries;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IEpisodeBuilder
    {
        void Build(IWebDriver driver, Episode episode, string url);
    }
}
