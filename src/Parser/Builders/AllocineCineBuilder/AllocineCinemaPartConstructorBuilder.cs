/*
 * Runs the per-cinema sub-builders for one Allocine entry page, each on a tab found in that page's
 * navigation bar. Build loads the entry page once, then runs the awards, seance, photos, home,
 * videos, casting and critics builders in that order, all filling the same Cinema. GetCurrentUrl
 * turns a tab's href into an absolute URL, and a missing tab gives null, which the IsValidatedUrl
 * check before each build is expected to reject.
 */
using Common.SharedObject.Cinema;
using Evrifen.Service.Utilities;
using OpenQA.Selenium;
using System;
using System.Linq;
using System.Web;
using CineBot.Parser.Builders.AllocineCineBuilder.Seance;

namespace CineBot.Parser.Builders.AllocineCineBuilder
{
    public class AllocineCinemaPartConstructorBuilder: GenericBuilder
    {
        /// <summary>
        /// Shared target that every sub-builder receives and fills in.
        /// </summary>
        protected Cinema Cinema;
        public AllocineCinemaPartConstructorBuilder(IWebDriver driver, string url, Cinema cinema) : base(driver, url)
        {
            Cinema = cinema;
        }

        public override void Build()
        {          
            // Must come first: every GetCurrentUrl call reads the nav links from PageResult.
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
        }

        private void BuildSeancePage()
        {
            var url = GetCurrentUrl("seance");
            if (!IsValidatedUrl(url)) return;
            var movieSeancePageBuilder = new AllocineCinemaBuilderSeancePage(Driver, url, Cinema);
            movieSeancePageBuilder.Build();
        }

        private void BuildHomePage()
        {
            // The home builder reuses this entry page's own Url, so no nav lookup or URL check is
            // done.
            var movieHomePageBuilder = new AllocineCinemaBuilderHomePage(Driver, Url,Cinema);
            movieHomePageBuilder.Build();
        }

        private void BuidVideosPages()
        {
            // Videos are only gathered while Utility.IsNullOrEmpty reports Cinema.Id as empty; a
            // Cinema that already has an Id skips this step.
            if (!Utility.IsNullOrEmpty(Cinema.Id)) return;
            var url = GetCurrentUrl("player_gen_cmedia");
            if (!IsValidatedUrl(url))
            {
                Logger.Info("Not videos page...");
                return;
            }
            var movieVideosPageBuilder = new AllocineCinemaBuilderVideosPage(Driver, url, Cinema);
            movieVideosPageBuilder.Build();
        }

        private void BuildCastingPage()
        {
            var url = GetCurrentUrl("casting");
            if (!IsValidatedUrl(url))
            {
                Logger.Info("Not casting page...");
                return;
            }
            var movieCastingPageBuilder = new AllocineCinemaBuilderCastingPage(Driver, url, Cinema);
            movieCastingPageBuilder.Build();
        }

        private void BuildCriticsPage()
        {
            // The key includes the spectateurs path, so a link holding only critiques does not
            // match.
            var url = GetCurrentUrl("critiques/spectateurs/");
            if (!IsValidatedUrl(url))
            {
                Logger.Warn("Not critiques/spectateurs page...");
                return;
            }
            var movieCriticsPageBuilder = new AllocineCriticsBuilder(Driver, url, Cinema);
            movieCriticsPageBuilder.Build();
        }

        private void BuildPhotosPage()
        {
            var url = GetCurrentUrl("photos");
            if (!IsValidatedUrl(url))
            {
                Logger.Warn("Not photo page...");
                return;
            }
            var moviePhotoBuilder = new AllocineCinemaPhotoPartBuilder(Driver, url, Cinema);
            moviePhotoBuilder.Build();
        }

        private void BuildAwardsPage()
        {
            var url = GetCurrentUrl("palmares");
            if (!IsValidatedUrl(url))
            {
                Logger.Warn("Not palmares page...");
                return;
            }
            var movieAwardPageBuilder = new AllocineCinemaAwardPartBuilder(Driver, url, Cinema);
            movieAwardPageBuilder.Build();
        }

        /// <summary>
        /// Matches by substring, so the first nav link in document order whose href contains index
        /// wins, e.g. "photos" matches any href with photos anywhere in it.
        /// </summary>
        private string GetCurrentUrl(string index)
        {
            var listNodeUrls = PageResult.SelectNodes(
                "//div[contains(@class,'third-nav third-nav-tab js-third-nav')]//a[contains(@class,'item')]");

            // A null node set from SelectNodes or no matching link both lead to a null result.
            var navNode = listNodeUrls?.FirstOrDefault(a => a.Attributes["href"] != null && a.Attributes["href"].Value.Contains(index));
            var attr = navNode?.Attributes["href"];
            if(null==attr) return null;
            // The href is HTML-decoded so entities such as &amp; become literal characters in the
            // URL.
            return "http://www.allocine.fr/" + HttpUtility.HtmlDecode(attr.Value);
        }
    }
}
