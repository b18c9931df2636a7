/*
 * Finds a series poster URL on its Allocine page. It points the given driver at the series link,
 * parses the page source and reads the cover image, returning an empty string when nothing usable
 * is found.
 */
using System;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;
using OpenQA.Selenium.Firefox;
using Common.SharedObject.ESeries;
using Common.PageParsers;
using Common.Containers;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesPhotoParser : SeriesPhotoParser
    {
        

        public AllocineSeriesPhotoParser(IProviderLogger logger):base(logger)
        {
        }


        public override string GetPhotoLink(IWebDriver driver, Series series)
        {
            if (series == null)
                throw new ArgumentNullException("series");

            // Setting Url navigates the caller's driver, which stays on this page after the call.
            driver.Url = series.Link;
            string imageLink;

            var page = PageResultProvider.GetPage(driver.PageSource);

            if (page == null)
            {
                Logger.Error($" link {series.Link} return empty");
                return string.Empty;
            }

            imageLink = page.SelectSingleNode("//main//*[contains(@class,'seriespage-cover')]//figure[contains(@class,'cover-thumbnail')]//img[contains(@class,'thumbnail-img')]")?.Attributes["src"]?.Value;
            // When src is missing or not an image URL, data-src of the same image is tried; a
            // non-empty data-src is returned without the image-URL check.
            if (imageLink.IsNullOrEmpty()||!imageLink.IsImageUrl())
            {
                imageLink = page.SelectSingleNode("//main//*[contains(@class,'seriespage-cover')]//figure[contains(@class,'cover-thumbnail')]//img[contains(@class,'thumbnail-img')]")?.Attributes["data-src"]?.Value;
                if (imageLink.IsNullOrEmpty())
                {
                    Logger.Error($" impossible to find 'src' attribute in html : {page} with pattern //main//*[contains(@class,'seriespage-cover')]//figure[contains(@class,'cover-thumbnail')]//img[contains(@class,'thumbnail-img')]");
                    return string.Empty;
                }
            }

            return imageLink;
        }
    }
}
