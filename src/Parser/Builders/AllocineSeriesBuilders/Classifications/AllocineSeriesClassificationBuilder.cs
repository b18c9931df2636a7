/*
 * Refreshes one stored series ranking from the site. Build finds, on the series index page, the
 * section link whose title contains the given text, and reads that ranking's page count from one
 * of three pager layouts. It then visits every page and collects absolute series links in
 * first-seen order, resolving season links to their series. These links are mapped to stored
 * series ids through the series provider. Ids from the previous stored ranking that are not found
 * again are appended after the new ones, and the result is saved through the updater. The private
 * constructor resolves the providers, updater and page loader from two Unity containers, and the
 * public one chains to it and adds the logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Providers._Series;
using Common.Updaters._Series;
using CineBot.Container;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Classifications
{
    public class AllocineSeriesClassificationBuilder : ISeriesClassificationBuilder
    {
        #region Properties

        /// <summary>
        /// Base joined to the relative hrefs read from the pages to form the links that are stored
        /// and compared.
        /// </summary>
        private const string AllocinePrefixUrl = "http://www.allocine.fr/";

        private readonly IProviderLogger _logger;
        private readonly ISeriesClassificationProvider _seriesClassificationProvider;
        private readonly ISeriesClassificationUpdater _seriesClassificationUpdater;
        private readonly ISeriesProvider _seriesProvider;
        private readonly IPageLoader _pageLoader;

        #endregion

        #region Constructor

        /// <summary>
        /// Private so that every instance goes through the logger constructor, which calls this()
        /// first and so leaves no field unset.
        /// </summary>
        private AllocineSeriesClassificationBuilder()
        {
            var container = UnityContainerCommon.GetContainer();
            _seriesClassificationProvider = container.Resolve<ISeriesClassificationProvider>();
            _seriesClassificationUpdater = container.Resolve<ISeriesClassificationUpdater>();
            _seriesProvider = container.Resolve<ISeriesProvider>();
            _pageLoader = UnityContainerWebParser.GetContainer().Resolve<IPageLoader>();
        }

        public AllocineSeriesClassificationBuilder(IProviderLogger logger)
            : this()
        {
            _logger = logger;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Any exception escaping the steps below is logged at Info level. If it happens before
        /// Update, the stored ranking is left unchanged.
        /// </summary>
        public void Build(IWebDriver driver, string url, string title)
        {
            try
            {
                var pageResult = _pageLoader.LoadPage(driver, url);

                if (pageResult == null)
                {
                    _logger.Info(String.Format("Impossible to load page {0}", url));
                    return;
                }

                // The title is matched with contains(), so it only needs to appear within the link
                // text of the section heading.
                string pattern = "//main//section[contains(@class,'section')]//*[contains(@class,'titlebar')]//h3[contains(@class,'titlebar-title')]//a[contains(text(),'" + title + "')]";
                // The href is relative. If the node or attribute is missing, the null-conditional
                // chain yields null and the check below stops the build.
                string currentPage =
                    pageResult.SelectSingleNode(pattern)?.Attributes["href"]?.Value;

                if (currentPage.IsNullOrEmpty())
                {
                    _logger.Info(string.Format("Pattern {0} cannot match page {1}", pattern, url));
                    return;
                }
                // This loads the first page of the chosen ranking, which is where the page count
                // is read.
                pageResult = _pageLoader.LoadPage(driver, AllocinePrefixUrl + currentPage);

                // The last element of the pagination holder is read as the total number of pages.
                // The next two selectors handle older pager markup.
                pattern = "//main//nav[contains(@class,'pagination')]//div[contains(@class,'pagination-item-holder')]//*[last()]";
                string countString = pageResult.SelectSingleNode(pattern)?.InnerText.InnerTextCleaner().Trim();

                if (countString.IsNullOrEmpty())
                {
                    pattern = "//div[@id='main']//div[@id='col_main']//div[@id='col_content']//div[contains(@class,'pager')]//li[last()]//a";
                    countString = pageResult.SelectSingleNode(pattern)?.InnerText.InnerTextCleaner().Trim();

                    if (countString.IsNullOrEmpty())
                    {
                        pattern = "//div[@id='main']//div[@id='col_main']//div[contains(@class,'pager')]//li[last()]";
                        countString = pageResult.SelectSingleNode(pattern)?.InnerText.InnerTextCleaner().Trim();
                    }
                }

                SeriesClassificationType currentType = GetType(title);
                // For example, countString "7" means pages 1 to 7 are read. An empty or
                // non-numeric value means only page 1 is read.
                int count = !countString.IsNullOrEmpty() && countString.IsNumeric()
                    ? int.Parse(countString)
                    : 1;

                // Links keep the order in which they first appear across pages, and that order
                // becomes the ranking order of the stored ids.
                List<string> allLinks = new List<string>();

                // Pages are numbered from 1 to count inclusive and requested with the query
                // ?page=index.
                for (int index = 1; index <= count; index++)
                {
                    try
                    {

                        // Each page's work is passed to Utility.TryAction with the argument 2.
                        // Exceptions reaching the catch below are logged and the loop moves on to
                        // the next page.
                        Utility.TryAction(() =>
                        {
                            pageResult = _pageLoader.LoadPage(driver, string.Format("{0}{1}?page={2}", AllocinePrefixUrl,
                                currentPage, index));

                            // Three selectors for the title links are tried in turn. If none
                            // matches, the return leaves only this page's lambda.
                            var titleNodes = pageResult.SelectNodes(
                                "//*[@id='contentlayout']//*[@id='col_main']//*[@id='col_content']//*[contains(@class, 'data_box')]//div[contains(@class,content)]//h2//a");

                            if (titleNodes == null)
                            {
                                titleNodes = pageResult.SelectNodes("//main//*[contains(@class,'card-entity')]//*[contains(@class,'meta')]//h2//a");

                                if (titleNodes == null)
                                {
                                    titleNodes = pageResult.SelectNodes("//*[@id='main']//div[@id='col_main']//div[contains(@class,'data_box')]//div[contains(@class,'content')]//h2//a");
                                    if (titleNodes == null)
                                    {
                                        _logger.Info(string.Format("Pattern {0} or {1} or {2} cannot match page {3}", "//*[@id='contentlayout']//*[@id='col_main']//*[@id='col_content']//*[contains(@class, 'data_box')]//div[contains(@class,content)]//h2//a", "//main//*[contains(@class,'card-entity')]//*[contains(@class,'meta')]//h2//a", "//*[@id='main']//div[@id='col_main']//div[contains(@class,'data_box')]//div[contains(@class,'content')]//h2//a", currentPage));

                                        return;
                                    }
                                }
                            }

                            foreach (HtmlNode titleNode in titleNodes)
                            {
                                string localLink;
                                // A title node without an href is skipped and the next node on the
                                // page is read.
                                string link = titleNode.Attributes["href"]?.Value;
                                if (link.IsNullOrEmpty())
                                {
                                    _logger.Info(string.Format("Pattern {0} cannot match page {1}", "//*[@id='contentlayout']//*[@id='col_main']//*[@id='col_content']//*[contains(@class, 'data_box')]//div[contains(@class,content)]//h2//a", currentPage));
                                    continue;
                                }

                                // A link containing "saison" points to a season. Its page is
                                // loaded to read the link of the series it belongs to.
                                if (link.Contains("saison"))
                                {
                                    link = _pageLoader.LoadPage(driver, AllocinePrefixUrl + link).SelectSingleNode("//main//*[contains(@class,'serie-cover-info')]//*[contains(@class,'titlebar-title')]//a")?.Attributes["href"]?.Value;
                                    if (link.IsNullOrEmpty())
                                    {
                                        _logger.Info(string.Format("Pattern {0} cannot match page {1}", "//main//*[contains(@class,'serie-cover-info')]//*[contains(@class,'titlebar-title')]//a", link));
                                        continue;
                                    }
                                }

                                // Each absolute link is added once, which keeps the first position
                                // at which a series appeared.
                                localLink = AllocinePrefixUrl + link;
                                if (allLinks.All(a => a != localLink))
                                {
                                    allLinks.Add(localLink);
                                    _logger.Info(String.Format("add {0}", localLink));
                                }
                            }
                        }, 2);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex.ToString());
                    }
                }

                // An existing ranking of this type is updated in place. Otherwise a new one is
                // created with only Type set.
                SeriesClassification seriesClassificationData = _seriesClassificationProvider.GetClassificationByType(currentType) ?? new SeriesClassification { Type = currentType };

                // The previous ids are kept before Series is replaced, so that they can be
                // appended after the new ids below.
                List<string> oldSeriesIds = seriesClassificationData.Series;

                seriesClassificationData.Series = new List<string>();

                // Each tuple pairs a link (Item1) with a stored series id (Item2).
                List<Tuple<string, string>> series = _seriesProvider.GetSeriesLinkIdsByLinks(allLinks);
                if (series != null && series.Any())
                {
                    // The outer loop runs over allLinks, so ids follow page order rather than the
                    // provider's order. Links with no stored series add nothing.
                    allLinks.ForEach(link =>
                    {
                        series.ForEach(item =>
                        {
                            if (item.Item1 != link)
                                return;

                            if (seriesClassificationData.Series.All(a => a != item.Item2))
                                seriesClassificationData.Series.Add(item.Item2);
                        });
                    });
                }
                else
                {
                    // When no link matches, this is logged and Series stays empty, so only the
                    // previous ids are saved.
                    _logger.Error(string.Format(" {0} doesn't exist in data base",
                        allLinks.ListToSentence()));
                }

                // For example, previous ids [a, b, c] and new ids [c, d] give [c, d, a, b]. Series
                // dropped from the ranking stay, placed after the current ones.
                List<string> remains = oldSeriesIds.Where(a => seriesClassificationData.Series.All(b => b != a)).ToList();
                if (remains.Any())
                    seriesClassificationData.Series.AddRange(remains);

                // Distinct keeps the first occurrence of each id, so the order built above is
                // preserved.
                seriesClassificationData.Series = seriesClassificationData.Series.Distinct().ToList();

                _logger.Info("Update data...");
                _seriesClassificationUpdater.Update(seriesClassificationData);
            }
            catch (Exception e)
            {
                _logger.Info(e.ToString());
            }
        }

        /// <summary>
        /// Maps a ranking title constant to its classification type. Any other text maps to
        /// SeriesUnknown.
        /// </summary>
        private static SeriesClassificationType GetType(string input)
        {
            switch (input)
            {
                case SeriesClassificationTypeTitle.TopNow:
                    return SeriesClassificationType.SeriesNow;
                case SeriesClassificationTypeTitle.TopAllTime:
                    return SeriesClassificationType.SeriesBest;
                case SeriesClassificationTypeTitle.TopNewMostExpected:
                    return SeriesClassificationType.SeriesNew;
                case SeriesClassificationTypeTitle.TopRenewedMostExpected:
                    return SeriesClassificationType.SeriesRenewed;
                default:
                    return SeriesClassificationType.SeriesUnknown;
            }
        }

        #endregion
    }
}
