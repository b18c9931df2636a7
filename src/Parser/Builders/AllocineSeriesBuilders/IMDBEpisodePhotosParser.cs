/*
 * Gathers photos for an episode from IMDb. Build checks its arguments, asks the page finder for
 * the photos page link from the given URL and loads that gallery. It then passes up to fifteen
 * thumbnail links to the photo builder registered for IMDb. When no photos page is found, Build
 * returns without logging; a gallery with no thumbnails is logged.
 */
using System;
using System.Linq;
using CineBot.Container;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class IMDBEpisodePhotosParser : IEpisodePhotosParser
    {
        private readonly IProviderLogger _logger;
        private readonly IEntityPhotosPageFinder _episodePhotosPageFinder;
        private readonly IEntityPhotoBuilder _episodePhotoBuilder;

        public IMDBEpisodePhotosParser(IProviderLogger logger)
        {
            _logger = logger;
            var container = UnityContainerWebParser.GetContainer();
            _episodePhotosPageFinder = container.Resolve<IEntityPhotosPageFinder>(new ParameterOverride("logger", logger));
            _episodePhotoBuilder = container.Resolve<IEntityPhotoBuilder>(IEpisodePhotosParserType.Imdb.ToString(), new ParameterOverride("logger", logger));
        }
        public void Build(IWebDriver driver, string url, IPageLoader loader, Common.SharedObject.ESeries.Episode episode)
        {
            if(driver==null)
                throw new ArgumentNullException(nameof(driver));
            if(url.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(url));
            if(episode==null)
                throw new ArgumentNullException(nameof(episode));
            var photosLink = _episodePhotosPageFinder.Build(driver, url, loader);
            // A null link means the finder found no photos page, so the method ends quietly.
            if(photosLink==null)
                return;
            var photoNodes = loader.LoadPage(driver, $"https://www.imdb.com{photosLink}")
                                   .SelectNodes("//div[contains(@class,'media_index_thumb_list')]//a");
            if (photoNodes == null)
            {
                _logger.Error("pattern //div[contains(@class,'media_index_thumb_list')]//a doesn't match in page");
                return;
            }
            // Take(15) caps the work at the first fifteen thumbnails in page order, and a
            // thumbnail with an empty href is skipped and does not free up a slot for a later one.
            foreach (var photoNode in photoNodes.Take(15))
            {
                string link = photoNode.Attributes["href"]?.Value;
                if (link.IsNullOrEmpty())
                    continue;
                // The href is passed on as it appears in the page, with no site root prepended.
                _episodePhotoBuilder.Build(driver, link, loader, episode);
            }
        }
    }
}
