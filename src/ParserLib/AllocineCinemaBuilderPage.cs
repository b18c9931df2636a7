/*
 * Crawls a film listing page. Build loads the listing and selects film title links with an XPath
 * chosen by PagesRadicalPath. For each link it fetches the stored Cinema by URL, or starts a new
 * one, fills it through AllocineCinemaPartConstructorBuilder and persists it with
 * CinemaPersisters. GetCinemaUrls runs the same load and selection but only returns the absolute
 * URLs. Both must call LoadPage and then SetMoviePagesPack before reading _moviePagesPack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.BotService;
using CineBot.Parser;
using CineBot.Utilities;
using Common.SharedObject;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.ParserLib
{
    public class AllocineCinemaBuilderPage : GenericBuilder
    {
        public const string CinemaPagesPattern = @"//div[@id='col_content']//div[@class='data_box']//h2//a";

        protected string PagesRadicalPath;
        /// <summary>
        /// Set by SetMoviePagesPack. Its nodes come from the snapshot parsed at load time, so they
        /// stay readable while the part builders navigate the shared driver to other pages.
        /// </summary>
        private HtmlNodeCollection _moviePagesPack;

        public AllocineCinemaBuilderPage(IWebDriver driver, string url, string pagesRadicalPath)
            : base(driver, url)
        {
            this.PagesRadicalPath = pagesRadicalPath;
        }

        /// <summary>
        /// Leaves _moviePagesPack untouched when GetPattern has no pattern for PagesRadicalPath. It
        /// throws when the pattern matches nothing, since HtmlAgilityPack's SelectNodes returns
        /// null rather than an empty collection in that case.
        /// </summary>
        private void SetMoviePagesPack()
        {
            string pattern = this.GetPattern();
            if (pattern == null)
            {
                return;
            }

            this._moviePagesPack = this.PageResult.SelectNodes(pattern);

            if (null == _moviePagesPack)
            {
                throw new Exception(string.Format("SelectNodes return null with this pattern {0}", pattern));
            }
        }

        public override void Build()
        {
            this.LoadPage();
            this.SetMoviePagesPack();

            this._moviePagesPack.ForEach(
                item =>
                    {
                        // Each film gets its own try/catch, so a failing film is logged and the
                        // loop moves on to the next link.
                        try
                        {
                            var attr = item.Attributes["href"];

                            if (attr == null)
                            {
                                return;
                            }

                            // The href is appended to the site root exactly as it appears in the
                            // page.
                            string url = "http://www.allocine.fr/" + attr.Value;

                            if (!this.IsValidatedUrl(url))
                            {
                                return;
                            }

                            Console.Write(string.Format(" cinema with url: {0}", url));
                            // Looking the Cinema up by URL first lets a later run update the
                            // stored record instead of creating a second one for the same page. A
                            // new Cinema carries only its Link.
                            Cinema cinema = this.Proxy.GetCinemaByUrl(url);
                            if (cinema == null)
                            {
                                cinema = new Cinema { Link = url };
                            }

                            AllocineCinemaPartConstructorBuilder partBuilder = new AllocineCinemaPartConstructorBuilder(
                                Driver, url, cinema);
                            Console.Write(" launch constructor builds");
                            partBuilder.Build();

                            // Persisting happens only after every section has run, so an exception
                            // in any section skips the save for that film.
                            CinemaPersisters persister = new CinemaPersisters(cinema);
                            Console.Write(" persist in database");
                            persister.Persist();
                        }
                        catch (Exception ex)
                        {
                            Console.Write(string.Format("**** error {0}", ex.ToString()));
                        }
                    });
        }

        /// <summary>
        /// liste des url cinema
        /// </summary>
        public List<string> GetCinemaUrls()
        {
            this.LoadPage();
            this.SetMoviePagesPack();

            return
                this._moviePagesPack.Select(
                    item =>
                    {
                        // A link without href yields an empty string instead of being dropped,
                        // which keeps one entry per selected node; callers must skip empty
                        // entries.
                        var attr = item.Attributes["href"];
                        return attr == null ? string.Empty : "http://www.allocine.fr/" + attr.Value;
                    }).ToList();
        }
        
        /// <summary>
        /// Only these four path values have a pattern, and all four map to the same XPath; any
        /// other value returns null.
        /// </summary>
        private string GetPattern()
        {
            switch (this.PagesRadicalPath)
            {
                case "/films/":
                        return "//main[@id='content-layout']//div[contains(@class,'card-entity')]//div[contains(@class,'meta')]//h2//a";
                case "/film/sorties-semaine/":
                        return "//main[@id='content-layout']//div[contains(@class,'card-entity')]//div[contains(@class,'meta')]//h2//a";
                case "/film/aucinema/":
                        return "//main[@id='content-layout']//div[contains(@class,'card-entity')]//div[contains(@class,'meta')]//h2//a";
                case "/film/attendus/":
                        return "//main[@id='content-layout']//div[contains(@class,'card-entity')]//div[contains(@class,'meta')]//h2//a";
                default:
                    return null;
            }
        }
    }
}
