/*
 * Declares parsing episode details from a URL into an episode of a season, using the driver and
 * page loader that the caller supplies.
 */
using CineBot.Data.Updaters;
using Common.SharedObject.ESeries;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IEpisodeDetailsParser
    {
        void Parse(IWebDriver driver, string url, IPageLoader loader, Season season, Episode episode);
    }
}
