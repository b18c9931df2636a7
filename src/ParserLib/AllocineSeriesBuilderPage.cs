/*
 * Loads one series listing page and handles each series link on it. For each link it fills in the
 * series through a part builder and then persists it. The series stored under that URL is reused
 * when the service has one, and otherwise a new one is started from the link.
 */
using System;
using System.Linq;

using OpenQA.Selenium;
using Evrifen.Service.Utilities;
using CineBot.Parser;
using CineBot.BotService;
using HtmlAgilityPack;
using Common.SharedObject.ESeries;

namespace CineBot.ParserLib
{
    public class AllocineSeriesBuilderPage : GenericBuilder
    {

        public const string _seriesPagesPattern = "//div[@id='col_content']//div[@class='data_box']//h2//a";
        public AllocineSeriesBuilderPage(IWebDriver driver, string url) : base(driver, url)
        {
        }

        public override void Build()
        {
            LoadPage();
            HtmlNodeCollection seriesPagesResults = PageResult.SelectNodes(_seriesPagesPattern);

            // A page with no series links throws, which also ends the page loop in the caller.
            if (seriesPagesResults == null)
                throw new Exception(string.Format("SelectNodes return null with this pattern {0}",
                    _seriesPagesPattern));

            seriesPagesResults.ToList().ForEach(item =>
            {
                // Errors for one series are logged, and the loop moves on to the next link.
                try
                {
                    var linkAttribute = item.Attributes["href"];

                    if (linkAttribute == null)
                        return;

                    var link = "http://www.allocine.fr/" + linkAttribute.Value;

                    if (!IsValidatedUrl(link))
                        return;

                    // The same series object is handed first to the part builder and then to the
                    // persister.
                    var series = Proxy.GetSeriesByUrl(link) ?? new Series {Link = link};

                    var part = new AllocineSeriesPartConstructorBuilder(Driver, link, series);
                    part.Build();

                    var persiste = new SeriesPersisters(series);
                    persiste.Persist();
                }
                catch (Exception e)
                {
                    Logger.Error(e.ToString());
                }
                });
        }
    }
}
