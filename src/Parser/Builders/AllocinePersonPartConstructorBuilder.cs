/*
 * Builds a whole person from their main page. After loading it, Build follows tab links in the
 * page's navigation bar to the filmography, photos, biography, awards and videos pages. It also
 * runs the home-page builder on the same URL, and every builder fills the one shared Person. Order
 * matters: photos are built before the home page because the home-page step picks its main photo
 * from the photo lists those pages fill. GetCurrentUrl finds each tab by a substring of its href
 * and returns null when none fits, which skips that page.
 */
using System;
using System.Linq;
using Common.SharedObject.Persons;
using OpenQA.Selenium;
using System.Web;

namespace CineBot.Parser.Builders
{
    public class AllocinePersonPartConstructorBuilder : GenericBuilder
    {
        /// <summary>
        /// Shared with every sub-builder, so they all write into this same instance.
        /// </summary>
        protected Person Person;
        public AllocinePersonPartConstructorBuilder(IWebDriver driver, string url, Person person)
            : base(driver, url)
        {
            Person = person;
        }
        public override void Build()
        {
            LoadPage();
            BuildFilmographyPage();
            BuildPhotosPage();
            BuildHomePage();
            BuildBibliographyPage();
            BuildAwardsPage();
            BuildVideosPage();
        }
        private void BuildHomePage()
        {
            // Reuses this builder's own Url: the person's main page is the home page, so no tab
            // lookup is needed.
            var actorInfoBuilder = new AllocinePersonBuilderHomePage(Driver, Url, Person);
            actorInfoBuilder.Build();
        }
        private void BuildBibliographyPage()
        {
            var biographyUrl = GetCurrentUrl("biographie");
            if (!IsValidatedUrl(biographyUrl)) return;
            var actorBibliographyBuilder = new AllocinePersonBuilderBibliophraphyPage(Driver, biographyUrl, Person);
            actorBibliographyBuilder.Build();
        }
        private void BuildFilmographyPage()
        {
            var filmographyUrl = GetCurrentUrl("filmographie");
            if (String.IsNullOrEmpty(filmographyUrl)) return;
            var actorFilmographyBuilder = new AllocinePersonBuilderFilmographyPage(Driver, filmographyUrl, Person);
            actorFilmographyBuilder.Build();
        }
        private void BuildPhotosPage()
        {
            var photoUrl = GetCurrentUrl("photos");
            if (String.IsNullOrEmpty(photoUrl)) return;
            var actorBuilderPhotoPage = new AllocinePersonBuilderPhotoPage(Driver, photoUrl, Person);
            actorBuilderPhotoPage.Build();
        }
        private void BuildAwardsPage()
        {
            var awardsUrl = GetCurrentUrl("palmares");
            if (String.IsNullOrEmpty(awardsUrl)) return;
            var actoBuilderAwardsPage = new AllocinePersonBuilderAwardsPage(Driver, awardsUrl, Person);
            actoBuilderAwardsPage.Build();
        }
        private void BuildVideosPage()
        {
            var videosUrl = GetCurrentUrl("videos");
            if (String.IsNullOrEmpty(videosUrl)) return;
            var actoBuilderVideossPage = new AllocinePersonBuilderVideoPage(Driver, videosUrl, Person);
            actoBuilderVideossPage.Build();
        }
        private string GetCurrentUrl(string index)
        {
            const string pattern = "//div[contains(@class,'third-nav third-nav-tab js-third-nav')]//a[contains(@class,'item')]";
            var links = PageResult.SelectNodes(pattern);
            if (links == null)
            {
                Logger.Info($"pattern {pattern} doesn't match");
                return null;
            }
            // The first link whose href contains index wins, so a key must not also appear in the
            // href of an earlier tab. For example, "photos" would match any earlier href holding
            // that word.
            var builderPagenode = links.FirstOrDefault(a => a.Attributes["href"] != null && (a.Attributes["href"].Value.Contains(index)));
            var attribute = builderPagenode?.Attributes["href"];
            if (attribute == null) return null;
            // The href is HTML-decoded so entities such as "&amp;" do not end up in the URL.
            var url = "http://www.allocine.fr/" + HttpUtility.HtmlDecode(attribute.Value);
            // Returns null rather than an invalid URL, which lets each Build* step skip its page.
            return !IsValidatedUrl(url) ? null : url;
        }
    }
}
