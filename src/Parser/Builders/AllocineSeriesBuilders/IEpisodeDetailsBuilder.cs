/*
 * Declares building an episode's details, given its series and season, through a Selenium driver.
 */
using Common.SharedObject.ESeries;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IEpisodeDetailsBuilder
    {
        void Build(IWebDriver driver, Series series, Season season, Episode episode);
    }
}
