/*
 * Drives the trailer listing across its pager. For each pager entry it builds one
 * AllocineCinemaBuilderTopTrailerPage with the shared Driver, then persists that page's trailers
 * through TrailerPersister before moving on. Entries are handled in reverse pager order.
 */
using System;
using System.Linq;
using Common.Persisters;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaBuilderTopTrailerPages : GenericBuilder
    {
        public AllocineCinemaBuilderTopTrailerPages(IWebDriver driver, string url)
            : base(driver, url)
        {
        }

        public override void Build()
        {
            LoadPage();
            const string Pattern = "//div[@id='col_main']//div[contains(@class,'pager pager')]//ul//li";
            var navigatorNodes = PageResult.SelectNodes(Pattern);
            // A listing without a pager has one page, built from its own URL.
            if (navigatorNodes == null)
                navigatorNodes = new HtmlNodeCollection(PageResult) { HtmlNode.CreateNode("<li></li>") };

            // Reverse makes the last pager entry run first.
            navigatorNodes.Reverse().Select((b, i) => new { b, i })
                .ForEach(ba =>
                {
                    var urlNode = ba.b.SelectSingleNode(".//a");
                    string url = null;
                    // An entry without an anchor, such as the synthetic one, uses this builder's
                    // own Url.
                    if (urlNode == null)
                    {
                        url = Url;
                    }

                    var href = urlNode?.Attributes["href"].Value;
                    if (string.IsNullOrEmpty(url))
                    {
                        // Otherwise the page URL is the site root plus the entry's href.
                        url = $"http://www.allocine.fr/{href}";
                    }

                    if (!IsValidatedUrl(url))
                        return;

                    var builderPage = new AllocineCinemaBuilderTopTrailerPage(Driver, url);
                    builderPage.Build();

                    var trailerPersister = new TrailerPersister(builderPage.Trailers);
                    // Trailers are saved page by page, so pages already handled are saved even if
                    // a later page fails.
                    if (trailerPersister.IsReady())
                    {
                        trailerPersister.Persist();
                    }

                });
        }
    }
}
