/*
 * Declares building one series classification from a driver, a page URL and a title.
 */
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Classifications
{
    public interface ISeriesClassificationBuilder
    {
        void Build(IWebDriver driver, string url, string title);
    }
}
