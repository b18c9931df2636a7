/*
 * Declares filling an episode's photos from a URL, using a driver and a page loader.
 */
using Common.SharedObject.ESeries;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IEpisodePhotosParser
    {
        void Build(IWebDriver driver, string url, IPageLoader loader, Episode episode);
    }
}
