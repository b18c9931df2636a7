/*
 * Walks the pager of a trailer list and, for each page, builds its trailers and persists them
 * before moving on to the next page. Each page gets its own page builder on the shared driver. It
 * also gets a persister that writes only when IsReady holds.
 */
using System;
using System.ServiceModel;
using CineBot;
using System.Linq;
using CineBot.BotService;
using CineBot.Parser;
using Common.SharedObject;
using MoreLinq;
using Common.SharedObject.Cinema;
using OpenQA.Selenium;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using Common.SharedObject.Elements;

namespace CineBot.ParserLib
{
    public class AllocineCinemaBuilderTopTrailerPages : GenericBuilder
    {
        public AllocineCinemaBuilderTopTrailerPages(IWebDriver driver, string url) : base(driver, url)
        {
        }

        public override void Build()
        {
            LoadPage();
            var pagerPattern = "//div[@id='col_main']//div[contains(@class,'pager pager')]//ul//li";

            var paginationNodes = PageResult.SelectNodes(pagerPattern);

            // A list without a pager has one page, built from its own URL.
            if (paginationNodes == null)
                paginationNodes = new HtmlNodeCollection(PageResult) { HtmlNode.CreateNode("<li></li>") };

            // The pager is walked in reverse.
            paginationNodes.Reverse().Select((b, i) => new {ba = b, i})
                .ForEach(ba =>
                {
                    // A pager item without an anchor, including the empty item created above, maps
                    // to this builder's own URL. Otherwise the href is joined to the site root.
                    string link = string.Empty;
                    var node = ba.ba.SelectSingleNode(".//a");

                    if (node == null)
                        link = this.Url;

                    var href = node != null ? node.Attributes["href"].Value : string.Empty;

               

                    if (string.IsNullOrEmpty(link))
                        link = "http://www.allocine.fr/" + href;

                    // Pages whose URL fails IsValidatedUrl are skipped without being loaded.
                    if (!IsValidatedUrl(link))
                        return;

                    // Each page is built and persisted in turn, so trailers from pages already
                    // handled stay stored if a later page throws.
                    var trailerPage = new AllocineCinemaBuilderTopTrailerPage(Driver, link);
                    trailerPage.Build();

                    var persister = new TrailerPersister(trailerPage.Trailers);

                    if (persister.IsReady())
                        persister.Persist();
                });
        }
    }
}
