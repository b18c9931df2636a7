/*
 * Fills one episode from an IMDb season page. Parse loads the season's episode list and keeps only
 * the item whose position equals episode.Position. It opens that episode in the browser and clicks
 * the link to the full cast page. It then reloads the page from the driver's new URL and passes it
 * first to the actors builder and then to the photos parser. Each step shares the same driver and
 * loader. Any exception while handling an item is logged, and the loop continues.
 */
using System;
using System.Linq;
using CineBot.Container;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using GoogleMoviesParser;
using MoreLinq;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class IMDBEpisodeDetailsParser: IEpisodeDetailsParser
    {
        private readonly IProviderLogger _logger;
        private readonly IEpisodeActorsBuilder _episodeActorsBuilder;
        private readonly IEpisodePhotosParser _episodePhotosParser;

        public IMDBEpisodeDetailsParser(IProviderLogger logger)
        {
            _logger = logger;
            IUnityContainer container = UnityContainerWebParser.GetContainer();
            ParameterOverride loggerParameter = new ParameterOverride("logger", logger);
            _episodeActorsBuilder = container.Resolve<IEpisodeActorsBuilder>(loggerParameter);
            _episodePhotosParser = container.Resolve<IEpisodePhotosParser>(IEpisodePhotosParserType.Imdb.ToString(), loggerParameter);
        }
        public void Parse(IWebDriver driver, string url, IPageLoader loader, Season season, Episode episode)
        {
            _logger.Info($"get html page {url}");
            var page = loader.LoadPage(driver, $"https://www.imdb.com{url}");
            // Each list item is paired with its zero-based index, which is the value compared with
            // the episode position below.
            var episodeNodes = page.SelectNodes("//div[@id='episodes_content']//*[contains(@class,'eplist')]//div[contains(@class,'list_item ')]").Select((o, i) => new { node= o, index=i });
            foreach (var episodePack in episodeNodes)
            {
                try
                {
                    // Because the index starts at zero, an episode with Position 0 matches the
                    // first list item and Position 1 the second.
                    if (episode.Position != episodePack.index)
                        continue;
                    string episodeLink = episodePack.node.SelectSingleNode(".//div[contains(@class,'info')]//strong//a").Attributes["href"]?.Value;
                    if (episodeLink.IsNullOrEmpty())
                    {
                        _logger.Error($"cannot found season in page {url}");
                        continue;
                    }
                    _logger.Info($"loading page {episodeLink}");
                    driver.Url = $"https://www.imdb.com{episodeLink}";
                    IWebElement moreCastLink = driver.FindElementIfExists(By.XPath("//div[@id='titleCast']//div[contains(@class,'see-more')]//a"));
                    if (moreCastLink == null)
                    {
                        _logger.Error($"cannot found season in page {episodeLink}");
                        continue;
                    }
                    _logger.Info("click on 'more cast'");
                    // The click changes the browser's URL, and the page is then loaded again from
                    // driver.Url so the actors builder parses the full cast page rather than the
                    // episode page.
                    moreCastLink.Click();
                    _logger.Info($"get html page {driver.Url}");
                    page = loader.LoadPage(driver, driver.Url);

                    _logger.Info("Build actors...");
                    _episodeActorsBuilder.Build(page, season, episode);
                    _logger.Info("Build photos...");
                    // The photos parser starts from the full cast page URL, which it needs to find
                    // the episode's photos page.
                    _episodePhotosParser.Build(driver, driver.Url, loader, episode);
                }
                catch (Exception exception)
                {
                    _logger.Error(exception.ToString());
                }
            }
        }
    }
}
