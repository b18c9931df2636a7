/*
 * Finds a series poster URL on IMDb in its own Firefox browser, opened per call instead of the
 * given driver. The series link comes from the injected ISeriesLinkFinder. The poster image is
 * read from the live page, falling back to the parsed page source. An empty string is returned
 * when the series or its poster cannot be found.
 */
using System;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium;
using OpenQA.Selenium.Firefox;
using Common.SharedObject.ESeries;
using Common.PageParsers;
using Common.Containers;
using Unity;
using OpenQA.Selenium.Support.UI;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class IMDBSeriesPhotoParser : SeriesPhotoParser
    {
        public IMDBSeriesPhotoParser(IProviderLogger logger) : base(logger)
        {
        }

        public override string GetPhotoLink(IWebDriver driver, Series series)
        {
            if (series == null)
                throw new ArgumentNullException("series");
            string imageLink;
            using (var localDriver = new FirefoxDriver())
            {
                var seriesLink = SeriesLinkFinder.Find(localDriver, series);
                if (seriesLink.IsNullOrEmpty())
                {
                    Logger.Error($"Impossible to find series {series.Name} ({series.Link})");
                    return string.Empty;
                }

                // Waits up to ten seconds for the current body, then navigates to the series page.
                // Any failure here, including a timeout, is swallowed, and parsing continues with
                // whatever page the browser shows.
                Utility.IgnoreException(() =>
                {
                    var wait = new WebDriverWait(localDriver, TimeSpan.FromSeconds(10));
                    var body = wait.Until(ExpectedConditions.ElementIsVisible(By.TagName("body")));
                    localDriver.Navigate().GoToUrl($"https://www.imdb.com{seriesLink}");
                    var bodyText = body.Text;
                });

                var page = PageResultProvider.GetPage(localDriver.PageSource);

                if (page == null)
                {
                    Logger.Error($" link {seriesLink} return empty");
                    return string.Empty;
                }
                // The live DOM is queried first with the stricter path containing 'vital'; the
                // parsed source uses a looser path without it.
                imageLink = localDriver.FindElementIfExists(By.XPath("//*[@id=\'main_top\']//*[contains(@class,\'vital\')]//*[contains(@class,\'poster\')]//a//img"))?.GetAttribute("src");
                if (imageLink.IsNullOrEmpty())
                {
                    imageLink = page.SelectSingleNode("//*[@id=\'main_top\']//*[contains(@class,\'poster\')]//a//img")?.Attributes["src"]?.Value;
                    if (imageLink.IsNullOrEmpty())
                    {
                        Logger.Error($" impossible to find 'src' attribute in html : {page} with pattern //*[@id=\'main_top\']//*[contains(@class,\'vital\')]//*[contains(@class,\'poster\')]//a//img or //*[@id=\'main_top\']//*[contains(@class,\'poster\')]//a//img");
                        return string.Empty;
                    }
                }
                // Early returns skip Quit and leave the browser to the using block's Dispose.
                localDriver.Quit();
            }
            return imageLink;


        }
    }
}
