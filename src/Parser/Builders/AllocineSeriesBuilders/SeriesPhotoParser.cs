/*
 * Base for series photo parsers. It gives each subclass a logger, a page provider from the common
 * container and an ISeriesLinkFinder from the web-parser container, built with that same logger.
 */
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;
using OpenQA.Selenium.Firefox;
using Unity;
using Common.PageParsers;
using Common.Containers;
using EFilm = Common.SharedObject.ESeries.Series;
using CineBot.Container;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public abstract class SeriesPhotoParser : ISeriesPhotoParser
    {
        protected readonly IProviderLogger Logger;
        protected readonly IPageResultProvider PageResultProvider;
        protected readonly ISeriesLinkFinder SeriesLinkFinder;


        private SeriesPhotoParser()
        {
            PageResultProvider = UnityContainerCommon.GetContainer().Resolve<IPageResultProvider>();
        }

        /// <summary>
        /// Subclasses must chain here. The private constructor runs first, so PageResultProvider is
        /// set before the link finder is resolved.
        /// </summary>
        protected SeriesPhotoParser(IProviderLogger logger) : this()
        {
            Logger = logger;
            SeriesLinkFinder =
                UnityContainerWebParser.GetContainer()
                    .Resolve<ISeriesLinkFinder>(new ParameterOverride("logger", Logger));
        }

        public abstract string GetPhotoLink(IWebDriver driver, EFilm series);
    }
}
