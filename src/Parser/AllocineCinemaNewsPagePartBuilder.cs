/*
 * Crawls the news section. It reads the tab menu from the start page, loads each tab and collects
 * article links. It builds every link not already stored through
 * AllocineCinemaNewsPageItemPartBuilder, tags it with the tab's NewsType and persists the batch at
 * the end. Url is shared state: it is reassigned per tab before LoadPage so that PageResult then
 * holds that tab's page.
 */
using System.Collections.Generic;
using System.Linq;
using CineBot.Parser.Builders.EntityFactories;
using Evrifen.Service.Utilities;
using Common.Datas;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser
{
    public class AllocineCinemaNewsPagePartBuilder : GenericBuilder
    {
        /// <summary>
        /// Collects the built articles across all tabs; it is persisted in one batch after both
        /// loops finish.
        /// </summary>
        private List<Common.SharedObject.ENews.News> _news;
        public AllocineCinemaNewsPagePartBuilder(IWebDriver driver, string url) : base(driver, url) {
            _news = new List<Common.SharedObject.ENews.News>();
        }

        public override void Build()
        {
            LoadPage();

            // The stored news is fetched once, before crawling, and used only to skip links
            // already saved. Duplicates within this same run are not filtered against it.
            var newsData = MongoContext.Instance.NewsCollectionFactory.GetNews(0,-1);

            const string menuPath = "//main[@id='content-layout']" +
                                    "//div[contains(@class,'third-nav third-nav-tab')]" +
                                    "//a[contains(@class,'item')]";

            // A null result means the menu was not found, so nothing is crawled or persisted.
            var menuNodeCollection = PageResult.SelectNodes(menuPath);
            if (menuNodeCollection == null) {
                Logger.Info("SelectNodes request return null");
                return;
            }

            menuNodeCollection.ForEach(menuNode => {
                // In these ForEach lambdas, return acts as continue and only skips the current
                // node.
                Url = "http://www.allocine.fr/" + menuNode.Attributes["href"].Value;

                // Drops empty hrefs and javascript:void links.
                if (!IsValidatedUrl(Url)) {
                    return;
                }

                // A tab without visible text is skipped, since that text later decides the
                // NewsType.
                if (string.IsNullOrEmpty(menuNode.InnerText.InnerTextCleaner()))
                {
                    return;
                }

                // This reloads PageResult from the tab Url just assigned, replacing the start
                // page.
                LoadPage();

                const string articleNewsPath = "//section[@id='content-start']" +
                                               "//div[contains(@class,'card-news')]" +
                                               "//h2[@class='meta-title']" +
                                               "//a";
                var newsLinksNodeCollection = PageResult.SelectNodes(articleNewsPath);
                if (newsLinksNodeCollection == null) {
                    Logger.Info("impossible to get menu <a>");
                    return;
                }

                newsLinksNodeCollection.ForEach(newsLinkNode =>
                {
                    if (string.IsNullOrEmpty(newsLinkNode.InnerText.InnerTextCleaner()))
                    {
                        return;
                    }
                    
                    var url = "http://www.allocine.fr/" + newsLinkNode.Attributes["href"].Value;

                    if (!IsValidatedUrl(url))
                    {
                        return;
                    }
                    
                    // Compares the full rebuilt address with each stored Link; any difference in
                    // form counts as a new article.
                    if (newsData.Any(a => a.Link == url))
                    {
                        return;
                    }
                    
                    // The item builder receives the same Driver, so it navigates away from the tab
                    // page. Later tabs reload their own page, so this does not break the loop.
                    var partBuilder = new AllocineCinemaNewsPageItemPartBuilder(Driver, url);
                    partBuilder.Build();

                    if (partBuilder.News != null)
                    {
                        // The tab label sets the type, so an unmatched label gives NewsType.Other.
                        var newsTypeFactory = new NewsTypeFactory(menuNode.InnerText.InnerTextCleaner());

                        partBuilder.News.Type = newsTypeFactory.Type;

                        _news.Add(partBuilder.News);    
                    }
                });
            });

            // Persist runs only when the persister reports it is ready.
            var persister = new Common.Persisters.NewsPersister(_news);
            if (persister.IsReady())
            {
                persister.Persist();
            }
        }
        
        public IEnumerable<KeyValuePair<int, string>> GetAllMonths() {
            for (int i = 1; i <= 12; i++)
                yield return new KeyValuePair<int, string>(i, System.Globalization.DateTimeFormatInfo.CurrentInfo.GetMonthName(i));
        }
    }
}
