/*
 * Fills one Cinema object from a film's pages. Build loads the film page, then for each section
 * finds a link in the page's tab navigation and hands that URL, the shared WebDriver and the same
 * Cinema to a section builder. The section builders navigate the shared driver elsewhere, but link
 * lookup keeps working because it reads this builder's own parsed snapshot in PageResult, taken by
 * LoadPage before any section runs. A missing tab link only skips that section; an exception from
 * any section stops Build and reaches the caller.
 */
using System;
using System.Linq;
using System.Web;
using CineBot.Bulletin.Service;
using CineBot.Parser.Builders;
using CineBot.Parser.Builders.AllocineCineBuilder;
using CineBot.ParserLib;
using CineBot.Persistance;
using CineBot.Utilities;
using Common.SharedObject;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser
{
    public class AllocineCinemaPartConstructorBuilder : ParserLib.GenericBuilder
    {
        #region

        /// <summary>
        /// The single object every section builder writes into; it is supplied and kept by the
        /// caller.
        /// </summary>
        protected Cinema _cinema;

        #endregion

        public AllocineCinemaPartConstructorBuilder(IWebDriver driver, string url, Cinema cinema)
            : base(driver, url)
        {
            this._cinema = cinema;
        }

        public override void Build()
        {
            // Must run first: GetCurrentUrl queries PageResult, which LoadPage sets, so without
            // this call the first lookup would throw a NullReferenceException.
            this.LoadPage();
            
            // Sections run in this fixed order against the same Cinema, so a later section sees,
            // and may overwrite, values set by an earlier one.
            Console.Write("Build award page");
            this.BuildAwardsPage();
            
            Console.Write("Build seance page");
            this.BuildSeancePage();

            Console.Write("Build photo page ");
            this.BuildPhotosPage();

            Console.Write("Build homepage ");
            this.BuildHomePage();

            Console.Write("Build video page ");
            this.BuidVideosPages();

            Console.Write("Build casting page ");
            this.BuildCastingPage();

            Console.Write("Build critics page ");
            this.BuildCriticsPage();
        }
        
        private void BuildSeancePage()
        {
            // GetCurrentUrl returns null when no tab link contains the text, and IsValidatedUrl
            // rejects that. A film without this tab is then skipped silently, without the log line
            // the other sections print.
            var seancePage = this.GetCurrentUrl("seance");
            if (!this.IsValidatedUrl(seancePage))
                return;

            var seanceBuilder = new AllocineCinemaBuilderSeancePage(this.Driver, seancePage, _cinema);
            seanceBuilder.Build();
        }

        private void BuildHomePage()
        {
            //post seance
            {// includes infos, casting, review
                // Uses this.Url, the film page itself, rather than a tab link, so this section
                // runs for every film.
                var builder = new AllocineCinemaBuilderHomePage(this.Driver, this.Url, _cinema);
                builder.Build();
            }
        }

        private void BuidVideosPages()
        {
            {//includes any media infos of a cine
                //only set media when Cinema id is null or empty
                //this can lead to erase media info in case of not null id
                if (!Utility.IsNullOrEmpty(_cinema.Id))
                    return;

                // The match is a substring test on the href, so the first tab in document order
                // whose href contains this text is used.
                var mediaPage = this.GetCurrentUrl("player_gen_cmedia");
                if(!this.IsValidatedUrl(mediaPage))
                {
                    Console.WriteLine("Not videos page...");
                    return;
                }

                var builder = new AllocineCinemaBuilderVideosPage(this.Driver, mediaPage, _cinema);
                builder.Build();
            }
                
        }

        private void BuildCastingPage()
        {
            var castingPage = this.GetCurrentUrl("casting");
            if (!this.IsValidatedUrl(castingPage))
            {
                Console.WriteLine("Not casting page...");
                return;
            }

            var builder = new AllocineCinemaBuilderCastingPage(this.Driver, castingPage, _cinema);
            builder.Build();
        }

        private void BuildCriticsPage()
        {
            // The index contains slashes, but it only has to appear somewhere inside the href.
            var url = this.GetCurrentUrl("critiques/spectateurs/");
            if (!this.IsValidatedUrl(url))
            {
                Console.WriteLine("Not critiques/spectateurs page...");
                return;
            }

            var builder = new AllocineCriticsBuilder(this.Driver, url, _cinema);
            builder.Build();
        }
        
        private void BuildPhotosPage()
        {
            var photoPage = this.GetCurrentUrl("photos");
            if (!this.IsValidatedUrl(photoPage))
            {
                Console.WriteLine("Not photo page...");
                return;
            }

            var builder = new AllocineCinemaPhotoPartBuilder(this.Driver, photoPage, _cinema);
            builder.Build();
        }

        private void BuildAwardsPage()
        {
            var awardPage = this.GetCurrentUrl("palmares");
            if (!this.IsValidatedUrl(awardPage))
            {
                Console.WriteLine("Not palmares page...");
                return;
            }

            var builder = new AllocineCinemaAwardPartBuilder(this.Driver, awardPage, _cinema);
            builder.Build();
        }

        /// <summary>
        /// Returns the site root plus the HTML-decoded href of the first anchor in the tab bar
        /// whose href contains index. For an href 'film/x/casting/' and index 'casting', the result
        /// is the site root followed by 'film/x/casting/'. Returns null when the tab bar is absent,
        /// because SelectNodes gives null and the ?. chain stops there, or when no href matches.
        /// </summary>
        private string GetCurrentUrl(string index)
        {
            var urlNode = this.PageResult.SelectNodes("//div[contains(@class,'third-nav third-nav-tab js-third-nav')]//a[contains(@class,'item')]");
            var attr = urlNode?.FirstOrDefault(a => a.Attributes["href"] != null && a.Attributes["href"].Value.Contains(index))?.Attributes["href"];

            if (attr == null)
                return null;

            // HtmlDecode turns entities such as &amp; in the attribute back into plain characters
            // before the URL is used for navigation.
            return "http://www.allocine.fr/" + HttpUtility.HtmlDecode(attr.Value);
        }
    }
}
