/*
 * Finds the Photo Gallery link of an IMDb page. It loads the page, clicks the "show more" element
 * in the browser, reloads whatever URL the driver is on after the click, and returns the gallery
 * anchor's href as written. It logs and returns null when either the button or the link is
 * missing.
 */
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class IMDBEpisodePhotosPageFinder : IEntityPhotosPageFinder
    {
        private readonly IProviderLogger _logger;

        public IMDBEpisodePhotosPageFinder(IProviderLogger logger)
        {
            _logger = logger;
        }

        public string Build(IWebDriver driver, string url, IPageLoader loader)
        {
            loader.LoadPage(driver, url);
            var buttonMoreMedia = driver.FindElementIfExists(By.XPath("//div[contains(@class,'show_more')]"));

            if (buttonMoreMedia == null)
            {
                _logger.Error("pattern //div[contains(@class,'show_more')] doesn't match in page");
                return null;
            }

            buttonMoreMedia.Click();

            // driver.Url is read after the click, so the page the click led to is the one that
            // gets parsed.
            var page = loader.LoadPage(driver, driver.Url);

            var section =
                   page.SelectSingleNode("//li[contains(@class,'subnav_item_main')]//a[contains(text(),'Photo Gallery')]");

            var link = section?.Attributes["href"]?.Value;
            if (Utility.IsNullOrEmpty(link))
            {
                _logger.Error($"pattern //li[contains(@class,'subnav_item_main')]//a[contains(text(),'Photo Gallery')] doesn't match in page {driver.Url}");
                return null;
            }

            return link;
        }
    }
}
