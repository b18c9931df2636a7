/*
 * Collects the photos of an episode from an Allocine page. Build loads the page through the page
 * loader and finds the photo section by its title link. It then hands each photo link to a photo
 * builder, which receives the same driver, loader and episode. A missing section or photo list is
 * logged and ends the build; a photo with no link is logged and skipped.
 */
using CineBot.Container;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using MoreLinq;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineEpisodePhotosParser : IEpisodePhotosParser
    {
        private readonly IProviderLogger _logger;
        private readonly IEntityPhotoBuilder _episodePhotoBuilder;
        public AllocineEpisodePhotosParser(IProviderLogger logger)
        {
            _logger = logger;
            var parameter = new ParameterOverride("logger", logger);
            // The photo builder is resolved under the registration name taken from the Allocine
            // enum value, and the constructor's logger is passed in as its "logger" parameter, so
            // both share one logger.
            _episodePhotoBuilder = UnityContainerWebParser.GetContainer().Resolve<IEntityPhotoBuilder>(IEpisodePhotosParserType.Allocine.ToString(), parameter);
        }
        public void Build(IWebDriver driver, string url, IPageLoader loader, Common.SharedObject.ESeries.Episode episode)
        {
            const string pattern = "//main//*[contains(@class,'section')]//*[contains(@class,'titlebar')]//*[contains(@class,'titlebar-title')]//a[contains(text(),'Les photos de') or contains(text(),'La photo de')]";
            // The match is the title anchor, and climbing three parents scopes the photo search to
            // an enclosing block of that title bar; if the anchor or any of those parents is
            // absent, the null-conditional chain yields null and the error branch below runs.
            var node = loader.LoadPage(driver, url).SelectSingleNode(pattern)?.ParentNode?.ParentNode?.ParentNode;
            if (node == null)
            {
                _logger.Error($"Impossible to match page with pattern {pattern}");
                return;
            }
            const string pattern2 = ".//*[contains(@class,'shot-holder')]//*[contains(@class,'shot-item')]";
            var photoNodes = node.SelectNodes(pattern2);
            if (photoNodes == null)
            {
                _logger.Error($"Impossible to match page with pattern {pattern2}");
                return;
            }
            foreach (var photoNode in photoNodes)
            {
                string link = photoNode.Attributes?["href"]?.Value;
                if (link.IsNullOrEmpty())
                {
                    _logger.Error($"There is no link in this html : {photoNode}");
                    continue;
                }
                // The relative href is appended to the Allocine site root before it is passed on,
                // so the photo builder receives a full URL.
                _episodePhotoBuilder.Build(driver, $"http://www.allocine.fr/{link}", loader, episode);
            }
        }
    }
}
