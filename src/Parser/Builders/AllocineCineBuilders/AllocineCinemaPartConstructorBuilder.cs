/*
 * Base builder that fills a Cinema object from its main page and from the pages linked in that
 * page's tab navigation. Build loads the main page once, then calls one step per section in a
 * fixed order, each finding its tab link with GetCurrentUrl on that main page and handing the URL
 * to a section builder that writes into the shared Cinema. A step whose link is missing or not
 * valid logs and returns, so the later steps still run. Subclasses choose how seances are handled
 * by implementing BuildSeancePage.
 */
using System;
using System.Linq;
using CineBot.Container;
using CineBot.Parser.Builders.AllocineCineBuilder;
using CineBot.Parser.Builders.AllocineCriticsBuilders;
using CineBot.Parser.Builders.AllocineSeriesBuilders;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public abstract class AllocineCinemaPartConstructorBuilder : GenericBuilder
    {
        protected readonly Cinema Cinema;

        protected AllocineCinemaPartConstructorBuilder(IWebDriver driver, string url, Cinema cinema) : base(driver, url)
        {
            Cinema = cinema;
        }

        /// <summary>
        /// The main page must be loaded first because every GetCurrentUrl call below searches its
        /// navigation. ParsedDate is stamped only after all steps return.
        /// </summary>
        public override void Build()
        {
            LoadPage();
            Logger.Info("Build award page");
            BuildAwardsPage();
            Logger.Info("Build seance page");
            BuildSeancePage();
            Logger.Info("Build photo page ");
            BuildPhotosPage();
            Logger.Info("Build homepage ");
            BuildHomePage();
            Logger.Info("Build video page ");
            BuidVideosPages();            
            Logger.Info("Build casting page ");
            BuildCastingPage();           
            Logger.Info("Build critics page ");
            BuildCriticsPage();
            Logger.Info("Build vod page");
            BuidVodPage();
            Cinema.ParsedDate = DateTime.Now;
        }

        /// <summary>
        /// Implemented by subclasses to either parse the seance tab or skip it.
        /// </summary>
        protected abstract void BuildSeancePage();

        private void BuildHomePage()
        {
            var cinemaPageBuilderHomePage = new AllocineCinemaBuilderHomePage(Driver, Url, Cinema);
            cinemaPageBuilderHomePage.Build();
        }

        /// <summary>
        /// Videos are parsed only for a cinema whose Id is null or empty; any cinema that already
        /// has an Id returns here at once.
        /// </summary>
        private void BuidVideosPages()
        {
            if (Cinema.Id.IsNullOrEmpty() == false)
            {
                return;
            }
            var videosUrl = GetCurrentUrl(@"player_gen_cmedia");
            if (IsValidatedUrl(videosUrl) == false)
            {
                Logger.Info("Not videos page...");
                return;
            }
            var builderVideosPage = new AllocineCinemaBuilderVideosPage(Driver, videosUrl, Cinema);
            builderVideosPage.Build();
        }

        private void BuildCastingPage()
        {
            var castingUrl = GetCurrentUrl("casting");
            if (IsValidatedUrl(castingUrl) == false)
            {
                Logger.Info("Not casting page...");
                return;
            }
            var cinemaPageBuilder = new AllocineCinemaBuilderCastingPage(Driver, castingUrl, Cinema);
            cinemaPageBuilder.Build();
        }

        private void BuildCriticsPage()
        {
            // Uses whole days elapsed since release: released 8 days ago gives 8 > 7 and skips, 7
            // days and 23 hours gives 7 and still builds, and a future release date gives a
            // negative count and builds.
            if ((DateTime.Now - Cinema.ReleaseDate).Days > 7)
            {
                Logger.Info("10 days old, no build critics page");
                return;
            }
            var critiquesUrl = GetCurrentUrl(@"critiques/spectateurs/");
            if (IsValidatedUrl(critiquesUrl) == false)
            {
                Logger.Warning("Not critiques/spectateurs page...");
                return;
            }
            var deepcriticsBuilder = new AllocineDeepCriticsBuilder(Driver, critiquesUrl, Cinema);
            deepcriticsBuilder.Build();
            // SaveComments is called right after Build, so the comments gathered by the deep
            // critics builder are saved in the same step.
            deepcriticsBuilder.SaveComments();
        }

        private void BuildPhotosPage()
        {
            var photoUrl = GetCurrentUrl("photos");
            if (IsValidatedUrl(photoUrl) == false)
            {
                Logger.Warning("Not photo page...");
                return;
            }
            var cinemaPageBuilder = new AllocineCinemaPhotoPartBuilder(Driver, photoUrl, Cinema);
            cinemaPageBuilder.Build();
        }

        private void BuildAwardsPage()
        {
            var awardsUrl = GetCurrentUrl("palmares");
            if (IsValidatedUrl(awardsUrl) == false)
            {
                Logger.Warning("Not palmares page...");
                return;
            }
            // Resolves the awards builder from the Unity container and replaces Cinema.Awards with
            // its result instead of merging.
            Cinema.Awards = UnityContainerWebParser.GetContainer().Resolve<IFilmAwardsBuilder>()
                .BuildAwards(Driver, awardsUrl);
        }

        private void BuidVodPage()
        {
            var vodUrl = GetCurrentUrl("telecharger-vod");
            if (IsValidatedUrl(vodUrl) == false)
            {
                Logger.Warning("Not vod page...");
                return;
            }
            var vodBuilder = new AllocineCinemaVodPartBuilder(Driver, vodUrl, Cinema);
            vodBuilder.Build();
        }

        protected string GetCurrentUrl(string index)
        {
            const string pattern =
                @"//nav[contains(@class,'third-nav third-nav-tab js-third-nav')]//a[contains(@class,'item')]";
            HtmlNodeCollection nodes = PageResult.SelectNodes(pattern);
            HtmlAttribute href = nodes?.FirstOrDefault(a => a.Attributes["href"] != null && a.Attributes["href"].Value.Contains(index))?.Attributes["href"];
            return href == null ? null : $"http://www.allocine.fr/{System.Web.HttpUtility.HtmlDecode(href.Value)}";
        }
    }
}
