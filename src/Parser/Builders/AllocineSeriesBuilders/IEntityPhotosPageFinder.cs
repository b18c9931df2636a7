/*
 * Declares finding a photos page from a URL and returning it as a string.
 */
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IEntityPhotosPageFinder
    {
        string Build(IWebDriver driver, string url, IPageLoader loader);
    }
}
