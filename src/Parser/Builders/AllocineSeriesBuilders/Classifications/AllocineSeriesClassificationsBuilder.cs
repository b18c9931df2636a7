/*
 * Builds three series rankings in one browser session. Build starts a ChromeDriver from the
 * configured driver location and options, then runs the same classification builder for the "top
 * now", "top new most expected" and "top renewed most expected" titles in that order against the
 * series index URL. Finally it closes and quits the driver. Each classification build catches its
 * own exceptions, so a failed ranking does not stop the next one.
 */
using System.Configuration;
using Common.PageParsers;
using Common.Providers._Series;
using CineBot.Container;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Classifications
{
    public class AllocineSeriesClassificationsBuilder : ISeriesClassificationsBuilder
    {
        #region Properties

        private readonly IProviderLogger _logger;
        private readonly ISeriesClassificationBuilder _seriesClassificationBuilder;
        private const string Url = "http://www.allocine.fr/series/";

        #endregion

        #region Constructor

        public AllocineSeriesClassificationsBuilder(IProviderLogger logger)
        {
            _logger = logger;
            // The logger is passed as a constructor override, so the classification builder logs
            // through the same logger.
            _seriesClassificationBuilder = UnityContainerWebParser.GetContainer()
                .Resolve<ISeriesClassificationBuilder>(new ParameterOverride("logger", _logger));
        }

        #endregion

        #region Methods

        public void Build()
        {
            // The using block disposes the driver even if an exception escapes one of the builds.
            using (IWebDriver driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                _logger.Info("buid 'top now' classification");
                _seriesClassificationBuilder.Build(driver, Url, SeriesClassificationTypeTitle.TopNow);

                _logger.Info("buid 'top new most expected' classification");
                _seriesClassificationBuilder.Build(driver, Url, SeriesClassificationTypeTitle.TopNewMostExpected);

                _logger.Info("buid 'top renewd most expected' classification");
                _seriesClassificationBuilder.Build(driver, Url, SeriesClassificationTypeTitle.TopRenewedMostExpected);
                driver.Close();
                driver.Quit();
            }
        }
        #endregion

    }
}
