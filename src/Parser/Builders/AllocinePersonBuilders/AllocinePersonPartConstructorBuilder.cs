/*
 * Builds a whole person from their main page. It loads that page, then uses the tab links in its
 * navigation bar to run sub-builders for filmography, photos, the home page, biography, awards and
 * videos, in that order. All sub-builders share the driver and change the same Person. A tab that
 * cannot be found, or whose URL fails validation, is skipped. The home page builder reuses this
 * builder's own Url.
 */
using Common.SharedObject.Persons;
using HtmlAgilityPack;
using System;
using Evrifen.Service.Utilities.Resources;
using OpenQA.Selenium;
using MoreLinq;
using System.Linq;
using System.Web;

namespace CineBot.Parser.Builders.AllocinePersonBuilders
{
    public class AllocinePersonPartConstructorBuilder : GenericBuilder
    {
        /// <summary>
        /// The person shared with every sub-builder; the caller saves it after Build returns.
        /// </summary>
        protected Person Person;

        public AllocinePersonPartConstructorBuilder(IWebDriver driver, string url, Person person)
            : base(driver, url)
        {
            Person = person;
        }


        public override void Build()
        {
            // GetCurrentUrl reads the navigation from PageResult, so the page must be loaded
            // before any sub-builder is looked up.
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

            var homePage = new AllocinePersonBuilderHomePage(Driver, Url, Person);
            homePage.Build();
        }

        /// <summary>
        /// Unlike the other methods, this one checks the link with IsValidatedUrl rather than
        /// IsNullOrEmpty.
        /// </summary>
        private void BuildBibliographyPage()
        {
            string pattern = "biographie";
            string patternBibliographyLink = GetCurrentUrl(pattern);

            if (!IsValidatedUrl(patternBibliographyLink))
            {
                return;
            }
            var bibliographyPage = new AllocinePersonBuilderBibliophraphyPage(Driver, patternBibliographyLink, Person);
            bibliographyPage.Build();

        }

        private void BuildFilmographyPage()
        {
            string pattern = "filmographie";
            string patternFilmographyLink = GetCurrentUrl(pattern);

            if (string.IsNullOrEmpty(patternFilmographyLink))
            {
                return;
            }

            var allocineFilmography = new AllocinePersonBuilderFilmographyPage(Driver, patternFilmographyLink, Person);

            allocineFilmography.Build();
        }

        private void BuildPhotosPage()
        {
            string pattern = "photos";
            string patternPhotoLink = GetCurrentUrl(pattern);
            if (string.IsNullOrEmpty(patternPhotoLink))
            {

                return;
            }

            var photoPage = new AllocinePersonBuilderPhotoPage(Driver, patternPhotoLink, Person);
            photoPage.Build();
        }

        private void BuildAwardsPage()
        {
            string pattern = "palmares";
            string patternAwardsLink = GetCurrentUrl(pattern);
            if (string.IsNullOrEmpty(patternAwardsLink))
            {

                return;
            }

            var awardPage = new AllocinePersonBuilderAwardsPage(Driver, patternAwardsLink, Person);
            awardPage.Build();
        }

        private void BuildVideosPage()
        {
            string pattern = "videos";
            string patternVideosLink = GetCurrentUrl(pattern);
            if (string.IsNullOrEmpty(patternVideosLink))
            {

                return;
            }

            var videoPage = new AllocinePersonBuilderVideoPage(Driver, patternVideosLink, Person);
            videoPage.Build();
        }

        /// <summary>
        /// Returns the first nav link whose href contains hrefPart, e.g. "photos". The href is
        /// HTML-decoded so that entities such as &amp;amp; become plain characters, then prefixed
        /// with the site root. The result is returned only when IsValidatedUrl accepts it;
        /// otherwise, or when no link matches, the result is null.
        /// </summary>
        private string GetCurrentUrl(string hrefPart)
        {
            string pattern = "//nav[contains(@class,'third-nav third-nav-tab js-third-nav')]//a[contains(@class,'item')]";
            var liNodes = PageResult.SelectNodes(pattern);
            if (liNodes == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", pattern));
                return null;
            }

            var hrefAttribute = liNodes.FirstOrDefault(a => a.Attributes["href"]!=null 
            && a.Attributes["href"].Value.Contains(hrefPart))?.Attributes["href"];

            if (hrefAttribute == null)
            {
                return null;
            }
            string url = @"http://www.allocine.fr/" + HttpUtility.HtmlDecode(hrefAttribute.Value);
            
            return IsValidatedUrl(url) ? url : null;
        }
    }
}
