/*
 * Collects the photos of a Cinema. After the base film photo build has run, Build selects each
 * shot link on the page and passes its absolute URL to a photo builder, along with the shared
 * driver, the page loader and the Cinema. The photo builder is resolved from the Unity container
 * under the Allocine key. The constructor replaces the Cinema's photo list with an empty one. A
 * page with no matching links is logged and skipped. For a Cinema still being projected, the build
 * also stops when its list holds more than ten photos at that point.
 */
namespace CineBot.Parser.Builders.AllocineCineBuilder
{
    #region using directives

    using System.Collections.Generic;

    using CineBot.Container;

    using Common.SharedObject;
    using Common.SharedObject.Cinemas;

    using HtmlAgilityPack;

    using MoreLinq;
    using CineBot.Parser.Builders.AllocineSeriesBuilders;

    using OpenQA.Selenium;

    using Unity;

    #endregion

    public class AllocineCinemaPhotoPartBuilder : AllocineFilmPhotoPartBuilder
    {
        #region Fields

        protected Cinema Cinema;

        private const string Pattern = "//main[@id='content-layout']//a[contains(@class, 'shot-item')]";

        private readonly IEntityPhotoBuilder _episodePhotoBuilder;
        private readonly IPageLoader _pageLoader;

        #endregion

        public AllocineCinemaPhotoPartBuilder(IWebDriver driver, string url, Cinema cinema)
            : base(driver, url, cinema)
        {
            var container = UnityContainerWebParser.GetContainer();
            this.Cinema = cinema;
            this.Cinema.Photos = new List<PhotoWithPersons>();

            // The photo builder is resolved by name, and its logger parameter is overridden with
            // this builder's Logger.
            this._episodePhotoBuilder = container.Resolve<IEntityPhotoBuilder>(
                            IEpisodePhotosParserType.Allocine.ToString(),
                            new ParameterOverride("logger", Logger));

            this._pageLoader = container.Resolve<IPageLoader>();
        }

        public override void Build()
        {
            base.Build();
            var node = this.PageResult.SelectNodes(Pattern);
            if (node == null)
            {
                Logger.Info($"ERROR xpath: pattern {Pattern} no match");
                return;
            }

            // The limit applies only to a Cinema still projected. Eleven photos ends the build
            // here, while ten or fewer lets every link be parsed.
            if (this.Cinema.IsActuallyProjected())
            {
                if (this.Cinema?.Photos.Count > 10)
                {
                    Logger.Info(
                        $"Movie {this.Cinema.Name} - {this.Cinema.Link} those photos are aready parsed.");
                    return;
                }
            }

            node.ForEach(
                item =>
                    {
                        // The href is prefixed with the site root. A link with no href throws
                        // here, which stops the loop.
                        var uri = "http://www.allocine.fr/" + item.Attributes["href"].Value;
                        this._episodePhotoBuilder.Build(this.Driver, uri, this._pageLoader, this.Cinema);
                    });
        }

    }
}
