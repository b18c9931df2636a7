/*
 * Mirrors the IEpisodeDetailsParser signature: parses a season's episode details from a URL with a
 * driver and a loader.
 */
using CineBot.Data.Updaters;
using Common.SharedObject.ESeries;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IEpisodeDetailsParserFinder
    {
        void Parse(IWebDriver driver, string url, IPageLoader loader, Season season, Episode episode);
    }
}
