/*
 * Drives the scraping of a series from its main page by following the site's third-level
 * navigation links. The home page is built first. A series whose status is then ShutDown stops
 * there. Otherwise the seasons, broadcast and awards pages are built in turn, each only if its
 * navigation link exists and passes IsValidatedUrl. Each sub-builder receives the same driver and
 * Series and fills it directly.
 */
using Common.Containers;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using CineBot.Container;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesPartConstructorBuilder : GenericBuilder
    {
        protected Series Series;

        public AllocineSeriesPartConstructorBuilder (IWebDriver driver, string url, Series series) : base (driver, url)
        {
            this.Series = series;
        }

        public override void Build ()
        {
            // The main page must be loaded first because every GetCurrentUrl call queries
            // PageResult.
            this.LoadPage ();
            this.BuildHomePage ();
            // The status is read after BuildHomePage has run, so a cancelled series skips the
            // seasons, broadcast and awards pages.
            if (this.Series.Status == FilmStatus.ShutDown)
            {
                Logger.Info ($"Series {this.Series.Name} cancelled");
                return;
            }
            this.BuildSeasonsPage ();
            this.BuildBroadcastPage ();
            this.BuildAwards ();
        }

        private void BuildHomePage ()
        {
            // The home page is located by position rather than by label: the first navigation
            // link.
            var homePageUrl = this.GetCurrentUrl (1);

            if (!this.IsValidatedUrl (homePageUrl))
            {
                return;
            }

            var homeBuilder =
                new AllocineSeriesBuilderHomePage (this.Driver, homePageUrl, this.Series);
            homeBuilder.Build ();
        }

        private void BuildSeasonsPage ()
        {
            var seasonsPageUrl = this.GetCurrentUrl ("Saisons et Episodes");

            if (!this.IsValidatedUrl (seasonsPageUrl))
            {
                return;
            }

            var seasonBuilder =
                new AllocineSeriesBuilderSeasonsPage (this.Driver, seasonsPageUrl, this.Series);
            seasonBuilder.Build ();
        }

        private static void BuildCastingPage ()
        {
        }

        /// <summary>
        /// XPath positions start at 1, so index 1 selects the first link. It returns null when the
        /// link or its href is absent, otherwise the href prefixed with the site root.
        /// </summary>
        private string GetCurrentUrl (int index)
        {
            var hrefAttribute = this.PageResult
                    .SelectSingleNode ("//main//nav[contains(@class,'third-nav')]//a[" + index + "]")
                    ?.Attributes["href"];
            if (hrefAttribute == null)
            {
                return null;
            }
            return "http://www.allocine.fr/" + hrefAttribute.Value;
        }

        /// <summary>
        /// Finds an element inside a navigation link whose text contains the label and takes the
        /// href of its parent. The label must therefore sit in a direct child of the link. A label
        /// containing an apostrophe would end the XPath string literal.
        /// </summary>
        private string GetCurrentUrl (string name)
        {
            var hrefAttribute =
                this.PageResult.SelectSingleNode (
                    "//main//nav[contains(@class,'third-nav')]//a//*[contains(text(),'" + name + "')]")?.ParentNode
                    ?.Attributes["href"];
            if (hrefAttribute == null)
            {
                return null;
            }
            return "http://www.allocine.fr/" + hrefAttribute.Value;
        }

        private static void BuildCriticsPage ()
        {
        }

        private static void BuildPhotosPage ()
        {
        }

        private void BuildBroadcastPage ()
        {
            var broadcastPageUrl = this.GetCurrentUrl ("Diffusion TV");
            if (!this.IsValidatedUrl (broadcastPageUrl))
            {
                return;
            }

            AllocineSeriesBuilderBroadcastPage broadcastBuilder =
                new AllocineSeriesBuilderBroadcastPage (this.Driver, broadcastPageUrl, this.Series);
            broadcastBuilder.Build ();
        }

        private void BuildAwards ()
        {
            var awardsPageUrl = this.GetCurrentUrl ("Récompenses");

            if (!this.IsValidatedUrl (awardsPageUrl))
            {
                return;
            }

            // The awards builder is resolved with this builder's Logger passed as the "logger"
            // constructor argument. Its result replaces any awards already on the series.
            this.Series.Awards = UnityContainerWebParser.GetContainer()
                .Resolve<IFilmAwardsBuilder> (new ParameterOverride ("logger", Logger)).BuildAwards(this.Driver, awardsPageUrl);
        }
    }
}
