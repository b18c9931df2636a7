/*
 * Looks up a series on IMDb through a live browser and returns the href of the search result whose
 * text matches the series name and year. It types the name into the home-page search box, submits
 * it and parses the result page with an IPageResultProvider from the common container. It then
 * compares normalized strings. Each failure is logged and returns the empty string or the link
 * found so far.
 */
using System;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium;
using Common.SharedObject.ESeries;
using Common.PageParsers;
using Common.Containers;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class IMDBSeriesLinkFinder : ISeriesLinkFinder
    {
        private readonly IProviderLogger _logger;
        private readonly IPageResultProvider _pageResultProvider;

        /// <summary>
        /// Reached only through the public constructor, which chains here so the page provider is
        /// resolved before the logger is set.
        /// </summary>
        private IMDBSeriesLinkFinder()
        {
            var container = UnityContainerCommon.GetContainer();
            _pageResultProvider = container.Resolve<IPageResultProvider>();
        }

        public IMDBSeriesLinkFinder(IProviderLogger logger) : this()
        {
            _logger = logger;
        }

        public string Find(IWebDriver driver, Series series)
        {
            if (driver == null)
                throw new ArgumentNullException("driver");
            if (series == null)
                throw new ArgumentNullException("series");
            var link = string.Empty;
            try
            {
                // Navigation errors are swallowed, so the search box lookup is still tried after a
                // slow or interrupted load.
                Utility.IgnoreException(() => { driver.Url = "https://www.imdb.com"; });

                var txtSearch = driver.FindElementIfExists(By.XPath("//input[@id=\'navbar-query\']"));

                if (txtSearch == null)
                {
                    _logger.Error(string.Format("pattern {0} cannot match with this page {1}",
                        "//input[@id='navbar-query']", "https://www.imdb.com"));
                    return link;
                }

                txtSearch.SendKeys(series.Name);
                var buttonSubmit = driver.FindElementIfExists(By.XPath("//*[@id='navbar-submit-button']"));
                if (buttonSubmit == null)
                {
                    _logger.Error(string.Format("pattern {0} cannot match with this page {1}",
                        "//*[@id='navbar-submit-button']", "https://www.imdb.com"));
                    return link;
                }

                buttonSubmit.Click();

                var resultNodes =
                    _pageResultProvider.GetPage(driver.PageSource)
                        .SelectNodes(
                            "//div[@id='main']//*[contains(@class,'findSection')]//*[contains(@class,'findList')]//*[contains(@class,'findResult')]//*[contains(@class,'result_text')]");

                if (resultNodes == null)
                {
                    _logger.Error(string.Format("pattern {0} cannot match with this page {1}",
                        "//div[@id='main']//*[contains(@class,'findSection')]//*[contains(@class,'findList')]//*[contains(@class,'findResult')]//*[contains(@class,'result_text')]",
                        "https://www.imdb.com"));
                    return link;
                }

                // The loop does not stop on a match, so when several results match, the last one's
                // href is returned.
                foreach (var resultNode in resultNodes)
                {
                    // Both sides are lowercased, colon spacing is removed and straight apostrophes
                    // become typographic ones. For example, a series named "Star Trek : Discovery"
                    // with year 2017 becomes "star trek:discovery (2017) (tv series)", which
                    // matches a result shown as "Star Trek: Discovery (2017) (TV Series)".
                    var resultNodeText =
                        resultNode.InnerText.InnerTextCleaner()
                            .Trim()
                            .ToLower()
                            .Replace(": ", ":")
                            .Replace(" :", ":")
                            .Replace(" : ", ":")
                            .Replace("'", "’")
                            .Trim();
                    // A year already in the stored name, such as "Lost (2004)" with year 2004, is
                    // removed first so it is not repeated.
                    var seriesNameTrim = string.Format("{0} ({1}) (tv series)",
                        series.Name.Replace($"({series.ProductionYear})", string.Empty).Trim().ToLower(),
                        series.ProductionYear).Replace(": ", ":").Replace(" :", ":").Replace(" : ", ":")
                        .Replace("'", "’")
                        .Trim();

                    if (resultNodeText != seriesNameTrim)
                        continue;

                    try
                    {
                        var linkNoHtml = resultNode.Element("a")?.Attributes["href"]?.Value;
                        if (linkNoHtml.IsNullOrEmpty())
                        {
                            _logger.Error($"impossible to get href in this node {resultNode.InnerHtml}");
                            continue;
                        }

                        // The href is kept as given; IMDBSeriesPhotoParser prefixes it with the
                        // IMDb host.
                        link = linkNoHtml;
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex.ToString());
            }

            return link;
        }
    }
}
