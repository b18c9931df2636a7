/*
 * Scrapes one series list page. It loads the page, collects each series title link and hands each
 * one to Parse through Utility.LaunchMultiTask. Parse starts from the stored series for that link
 * or a new one, and skips finished series. It builds each remaining series in a separate Chrome
 * browser and then saves it through the list updater.
 */
using System;
using System.Configuration;
using Common.Datas;
using Common.PageParsers;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using EFilm = Common.SharedObject.ESeries.Series;
using Common.SharedObject;
using Unity;
using Common.Updaters._Series;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesBuilderPage : GenericBuilder
    {
        public const string SeriesPagesPattern =
            "//div[contains(@class,'card-entity')]//div[contains(@class,'meta')]//h2//a";

        public AllocineSeriesBuilderPage(IWebDriver driver, string url) : base(driver, url)
        {
        }

        public override void Build()
        {
            LoadPage();

            var nodes = PageResult.SelectNodes(SeriesPagesPattern);
            if (nodes == null)
                throw new Exception(string.Format("SelectNodes return null with this pattern {0}",
                    SeriesPagesPattern));


            Utility.LaunchMultiTask(nodes, GetNumbersItem(), (node =>
            {
                Parse(node);
            }));
        }

        /// <summary>
        /// The value passed to LaunchMultiTask as its second argument, alongside the node list.
        /// </summary>
        protected int GetNumbersItem()
        {
            return 1;
        }

        private void Parse(HtmlNode node)
        {
            var attribute = node.Attributes["href"];
            if (attribute == null)
                return;
            var link = "http://www.allocine.fr/" + attribute.Value;
            // The skipped link has the doubled slash that the concatenation above produces for
            // hrefs starting with '/'.
            if (link == @"http://www.allocine.fr//series/ficheserie_gen_cserie=322.html")
                return;

            if (!IsValidatedUrl(link))
                return;
            
            var series = MongoContext.Instance.SeriesFactory.GetSeriesByUrl(link) ??
                         new EFilm {Link = link};
            if (series.Status == FilmStatus.Finished)
            {
                Logger.Info($"Series {series.Name} is finished");
                return;
            }

            // Once this try is entered, the finally block saves the series even when the build
            // throws. In that case the series is stored with the fields filled before the failure
            // and without a new ParsedDate.
            try
            {
                using (var localDriver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], Common.PageParsers.ChromeOptionsProvider.GetChromeOptions()))
                {
                    new AllocineSeriesPartConstructorBuilder(localDriver, link, series).Build();

                    series.ParsedDate = DateTime.Now;
                    localDriver.Close();
                    localDriver.Quit();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            finally
            {
                Logger.Info(string.Format("Complete save for series : {0} - {1}", series.Name, series.Link));
                Container.Resolve<ISeriesUpdater>(EntityUpdaterType.ByList.ToString()).Update(series);
            }

        }
    }
}
