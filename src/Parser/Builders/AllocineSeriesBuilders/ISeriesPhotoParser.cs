/*
 * Declares returning a photo link string for a series, found through a Selenium driver.
 */
using Common.SharedObject.ESeries;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface ISeriesPhotoParser
    {
        string GetPhotoLink(IWebDriver driver, Series series);
    }
}
