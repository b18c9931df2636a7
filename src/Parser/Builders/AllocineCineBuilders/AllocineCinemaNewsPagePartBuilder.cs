/*
 * Gathers new articles from each tab of the news section and saves them in one batch. Build loads
 * the start page and reads the tab anchors. For each tab it then replaces Url and reloads
 * PageResult, so the tab list has to be read before the loop. Each article link not already stored
 * is built by AllocineCinemaNewsPageItemPartBuilder and typed from its tab's text. All collected
 * items go to NewsPersister once, after every tab. GetAllMonths is separate and lists month names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.SharedObject;
using HtmlAgilityPack;
using OpenQA.Selenium;
using Common.Datas;
using Evrifen.Service.Utilities;
using MoreLinq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ENews;
using Common.Persisters;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaNewsPagePartBuilder : GenericBuilder
    {
        private readonly List<News> _news;

        public AllocineCinemaNewsPagePartBuilder(IWebDriver driver, string url)
            : base(driver, url)
        {
            _news = new List<News>();
        }

        public override void Build()
        {
            LoadPage();
            // Stored news is read once before the loop; article links are checked against this
            // snapshot only.
            var newsData = MongoContext.Instance.NewsCollectionFactory.GetNews(0, -1);
            const string Pattern = "//main[@id='content-layout']//div[contains(@class,'third-nav third-nav-tab')]//a[contains(@class,'item')]";
            var newsNodes = PageResult.SelectNodes(Pattern);
            if (newsNodes == null)
            {
                Logger.Info("SelectNodes request return null");
                return;
            }

            newsNodes.ForEach(tabNode =>
            {
                // Overwriting Url makes the LoadPage below load the tab page into PageResult;
                // after Build, Url is left at the last tab visited.
                Url = $"http://www.allocine.fr/{tabNode.Attributes["href"].Value}";
                if (!IsValidatedUrl(Url))
                    return;
                // Tabs with empty text are skipped, so no article gets a type from an empty label.
                if (Utility.IsNullOrEmpty(tabNode.InnerText.InnerTextCleaner()))
                {
                    return;
                }

                LoadPage();

                const string SelectNodePattern = "//section[@id='content-start']//div[contains(@class,'card-news')]//h2[@class='meta-title']//a";
                var newsLinks = PageResult.SelectNodes(SelectNodePattern);
                if (newsLinks == null)
                {
                    Logger.Info("impossible to get menu <a>");
                    return;
                }

                newsLinks.ForEach(newsLinkNode =>
                {
                    if (Utility.IsNullOrEmpty(newsLinkNode.InnerText.InnerTextCleaner()))
                    {
                        return;
                    }
                    var newsUrl = $"http://www.allocine.fr/{newsLinkNode.Attributes["href"].Value}";
                    if (!IsValidatedUrl(newsUrl))
                        return;
                    // An article whose link is already stored is not rebuilt.
                    if (newsData.Any(a => a.Link == newsUrl))
                        return;

                    var newsBuilder = new AllocineCinemaNewsPageItemPartBuilder(Driver, newsUrl);
                    newsBuilder.Build();
                    // A null News means the item builder produced nothing, and the link is
                    // skipped.
                    if (newsBuilder.News != null)
                    {
                        // The article type comes from the label of the tab it was found under.
                        var newsTypeFactory = new NewsTypeFactory(tabNode.InnerText.InnerTextCleaner());
                        newsBuilder.News.Type = newsTypeFactory.Type;
                        _news.Add(newsBuilder.News);
                    }
                });
            });

            // Everything from all tabs is persisted in one call, and only when the persister
            // reports it is ready.
            var newsPersister = new NewsPersister(_news);
            if (newsPersister.IsReady())
            {
                newsPersister.Persist();
            }
        }

        public IEnumerable<KeyValuePair<int, string>> GetAllMonths()
        {
            // Pairs 1 to 12 with the current culture's month names; under fr-FR, 1 gives
            // "janvier". Nothing is yielded when CurrentInfo is null.
            for (int i = 1; i <= 12; i++)
                if (DateTimeFormatInfo.CurrentInfo != null)
                    yield return new KeyValuePair<int, string>(i, DateTimeFormatInfo.CurrentInfo.GetMonthName(i));
        }
    }
}
