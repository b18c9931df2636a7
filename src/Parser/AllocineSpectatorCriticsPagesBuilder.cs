/*
 * Walks every page of a film's spectator reviews and merges the commentators found on each page
 * into one set. Build loads the film page and reads the page count from its pagination, then
 * builds one AllocineCriticsPageBuilder per page index, starting at 0. A failing page is logged,
 * and the loop still moves on to the next index.
 */
using CineBot.Parser;
using CineBot.ParserLib;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using OpenQA.Selenium;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CineBot.Parser
{
    public class AllocineSpectatorCriticsPagesBuilder : AllocineBuilderPages
    {
        private Cinema _cinema;

        public HashSet<Commentator> Commentators { get; private set; }

        public AllocineSpectatorCriticsPagesBuilder(IWebDriver driver, String url, String radicalPath, Cinema cinema)
            : base(driver, url, radicalPath)
        {
            // Sets Url back to the film URL. The base constructor had replaced it with a listing
            // URL built from the radical path, and LoadPage and the page URLs below need the film
            // URL.
            Url = url;
            _cinema = cinema;
            Commentators = new HashSet<Commentator>();
        }

        public override void Build()
        {
            LoadPage();
            SetMaxIndexPages();

            var index = 0;
            while (index < MaxIndexPages)
            {
                try
                {
                    var oldFilmUrlPrefix = string.Format("{0}/film/fichefilm_gen_cfilm=", "http://www.allocine.fr/");
                    // Only meaningful for the old film URL form: removing the prefix and ".html"
                    // from a URL ending in "1234.html" leaves the film id "1234".
                    var filmId = Url.Replace(oldFilmUrlPrefix, string.Empty).Replace(".html", string.Empty);
                    // Old-form URLs are rebuilt as the film page path followed by RadicalPath and
                    // the page number. Any other URL just gets "/?page=N" appended.
                    var pageUrl = Url.Contains(oldFilmUrlPrefix) ? string.Format("{0}/film/fichefilm-{1}/{2}?page={3}", "http://www.allocine.fr/", filmId, RadicalPath, index) : string.Format("{0}/?page={1}", Url, index);

                    AllocineCriticsPageBuilder builder = new AllocineCriticsPageBuilder(Driver, pageUrl, _cinema);
                    builder.Build();
                    // Commentators returned by every page go into one set, with repeats settled by
                    // the set's equality for Commentator.
                    Commentators.UnionWith(builder.Commentators);
                }
                catch (Exception exception)
                {
                    Logger.Error(string.Format("****error page {0} {1}", BatchState.LastSavedIndex, exception.ToString()));
                }

                index++;
            }
        }
    }
}
