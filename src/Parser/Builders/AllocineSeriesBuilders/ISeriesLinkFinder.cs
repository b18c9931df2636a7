/*
 * Declares finding a link string for a series through a Selenium driver.
 */
using Common.SharedObject.ESeries;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface ISeriesLinkFinder
    {
        string Find(IWebDriver driver, Series series);
    }
}
