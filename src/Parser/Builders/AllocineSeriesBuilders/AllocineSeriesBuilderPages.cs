/*
 * Walks the paged series listing from the start index in the series-page-index setting up to page
 * 299, building each page in turn with the shared Driver.
 */
using System.Configuration;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesBuilderPages : GenericBuilder
    {
        public const string SeriesPagesPattern =
            "//div[@id='col_content']//div[@class='data_box']//h2//a";

        public AllocineSeriesBuilderPages(IWebDriver driver, string url) : base(driver, url)
        {
        }

        public override void Build()
        {
            LoadPage();

            // int.Parse throws if the setting is missing or not numeric; a start of 300 or more
            // builds no pages.
            for (var pageIndex = int.Parse(ConfigurationManager.AppSettings["series-page-index"]);
                pageIndex < 300;
                pageIndex++)
            {
                var url = $"{ParsingConsts.AllocineUrl}/series-tv/?page={pageIndex}";
                Logger.Info(string.Format("Pages series : {0}", url));

                new AllocineSeriesBuilderPage(Driver, url).Build();
            }
        }
    }
}
