/*
 * Fills one episode from its page. The page is loaded once through the page loader, and the same
 * parsed node is handed first to the info builder and then to the participants builder; both write
 * into the episode that was passed in. The two item builders are resolved by name from the
 * web-parser container with this builder's logger injected, so all three log to the same place.
 */
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using MoreLinq;
using OpenQA.Selenium;
using CineBot.Container;
using Evrifen.Teamcity.Loggers;
using Unity;
using Unity.Lifetime;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineEpisodeBuilder : IEpisodeBuilder
    {
        private readonly IItemEpisodeBuilder _infoBuilder;
        private readonly IItemEpisodeBuilder _particpantsBuilder;
        private readonly IPageLoader _pageLoader;
        private readonly IProviderLogger _logger;

        public AllocineEpisodeBuilder(IProviderLogger logger)
        {
            _logger = logger;
            var container = UnityContainerWebParser.GetContainer();
            var loggerParameter = new ParameterOverride("logger", _logger);
            _infoBuilder = container.Resolve<IItemEpisodeBuilder>(ItemEpisodeType.Info.ToString(), loggerParameter);
            _particpantsBuilder = container.Resolve<IItemEpisodeBuilder>( ItemEpisodeType.Participants.ToString(), loggerParameter);
            _pageLoader = container.Resolve<IPageLoader>();
        }

        public void Build(IWebDriver driver, Episode episode, string url)
        {
            _logger.Info("Load page...");
            var node = _pageLoader.LoadPage(driver, url);
                _logger.Info("Build info...");
            _infoBuilder.Build(driver, node, episode, url);
            _logger.Info("Build participants...");
            _particpantsBuilder.Build(driver, node, episode, url);

        }
    }
}
