/*
 * Requests the series listing pages one by one, from a configured start index up to page 999, and
 * builds each page in turn.
 */
using System.Configuration;

using OpenQA.Selenium;
using Evrifen.Service.Utilities;
using CineBot.Parser;
using CineBot.BotService;

namespace CineBot.ParserLib
{
    public class AllocineSeriesBuilderPages : GenericBuilder
    {
        public const string _seriesPagesPattern = "//div[@id='col_content']//div[@class='data_box']//h2//a";

        public AllocineSeriesBuilderPages(IWebDriver driver, string url) : base(driver, url)
        {
        }

        public override void Build()
        {
            LoadPage();
            // A missing or non-numeric setting makes int.Parse throw. A start of 1000 or more
            // builds no page.
            var seriesPageIndex = int.Parse(ConfigurationManager.AppSettings["series-page-index"]);
            while (seriesPageIndex < 1000)
            {
                // The root already ends in a slash, so each URL has a doubled slash before
                // series-tv.
                var pageUrl = string.Format("{0}/series-tv/?page={1}", "http://www.allocine.fr/", seriesPageIndex);
                var pageBuilder = new AllocineSeriesBuilderPage(Driver, pageUrl);
                pageBuilder.Build();
                seriesPageIndex++;
            }
        }
    }
}
