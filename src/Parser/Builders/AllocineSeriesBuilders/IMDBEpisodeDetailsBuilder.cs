/*
 * Finds an IMDb series and passes its page on to the episode details parser finder for one season
 * and episode. The constructors resolve a page loader, a series link finder and a details parser
 * finder from the web-parser container. Build opens its own Firefox session for the whole lookup
 * and closes it on exit. If the series link cannot be found, the failure is logged and nothing
 * else happens.
 */
using System;
using CineBot.Container;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium.Firefox;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class IMDBEpisodeDetailsBuilder : IEpisodeDetailsBuilder
    {
        public const string url = "https://www.imdb.com/";
        private readonly IProviderLogger _logger;
        private readonly IPageLoader _pageLoader;
        private readonly IEpisodeDetailsParserFinder _episodeCastingParser;
        private readonly ISeriesLinkFinder _seriesLinkFinder;
        private IMDBEpisodeDetailsBuilder()
        {
            var container = UnityContainerWebParser.GetContainer();
            _pageLoader = container.Resolve<IPageLoader>();
        }
        /// <summary>
        /// Chaining to the private constructor resolves the page loader first, and this constructor
        /// then resolves the two collaborators with the caller's logger.
        /// </summary>
        public IMDBEpisodeDetailsBuilder(IProviderLogger logger) :this()
        {
            _logger = logger;
            var parameterLogger = new ParameterOverride("logger", logger);
            _episodeCastingParser = UnityContainerWebParser.GetContainer().Resolve<IEpisodeDetailsParserFinder>(parameterLogger);
            _seriesLinkFinder = UnityContainerWebParser.GetContainer().Resolve<ISeriesLinkFinder>(parameterLogger);
        }
        public void Build(OpenQA.Selenium.IWebDriver driver, Series series, Season season, Episode episode)
        {
            if(driver==null)
                throw new ArgumentNullException(nameof(driver));
            if(episode==null)
                throw new ArgumentNullException(nameof(episode));
            // The series lookup and parsing run on this new FirefoxDriver, not on the driver
            // argument, which is only checked for null; the using block disposes the browser even
            // when parsing throws.
            using (FirefoxDriver localDriver = new FirefoxDriver())
            {
                string serieLink = _seriesLinkFinder.Find(localDriver, series);
                if (serieLink.IsNullOrEmpty())
                {
                    _logger.Error($"Impossible to find series {series.Name} ({series.Link})");
                    return;
                }
                _episodeCastingParser.Parse(localDriver, serieLink, _pageLoader, season, episode);
            }
        }
    }
}
