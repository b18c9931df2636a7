/*
 * Finds the IMDb page for one season of a series and passes it on to the episode details parser.
 * Parse points the browser at the series page, loads its HTML and requires the episode widget.
 * Among the season links, any link whose cleaned text equals the season position is handed to the
 * details parser with its relative href. A missing widget is logged and ends the call, and an
 * error in one season link is logged without stopping the loop.
 */
using System;
using CineBot.Container;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class IMDBEpisodeDetailsParserFinder : IEpisodeDetailsParserFinder
    {
        private readonly IProviderLogger _logger;
        private readonly IEpisodeDetailsParser _castingListParser;
        public IMDBEpisodeDetailsParserFinder(IProviderLogger logger)
        {
            _logger = logger;
            _castingListParser = UnityContainerWebParser.GetContainer().Resolve<IEpisodeDetailsParser>(new ParameterOverride("logger", logger));
        }
        public void Parse(IWebDriver driver, string url, IPageLoader loader,Season season, Episode episode)
        {
            _logger.Info($"loading page {url}");
            // The relative url is joined to the IMDb root both for the browser and for the loader,
            // so both work on the same series page.
            driver.Url = $"https://www.imdb.com{url}";
            _logger.Info($"get html page {url}");
            var seriesNode = loader.LoadPage(driver, $"https://www.imdb.com{url}")
                                .SelectSingleNode("//*[@id='title-episode-widget']");

            if (seriesNode == null)
            {
                _logger.Error($"cannot found id 'title-episode-widget' in page {url}");
                return;
            }
            var seasonNodes = seriesNode.SelectNodes("//div[contains(@class,'seasons-and-year-nav')]//div[3]//a");
            foreach (var seasonNode in seasonNodes)
            {
                try
                {
                    // Season links are chosen by their visible text, so season Position 2 selects
                    // a link whose cleaned text is exactly "2".
                    if (seasonNode.InnerText.InnerTextCleaner().Trim() != season.Position.ToString())
                        continue;
                    string pageURL = seasonNode.Attributes["href"]?.Value;
                    if (pageURL.IsNullOrEmpty())
                    {
                        _logger.Error($"impossible to get href in this node {seasonNode.InnerHtml}");
                        continue;
                    }
                    _castingListParser.Parse(driver, pageURL, loader, season, episode);
                }
                catch (Exception exception)
                {
                    _logger.Error(exception.ToString());
                }
            }
        }
    }
}
