/*
 * Scrapes an Allocine listing page for entry links, then either builds and stores a Cinema for
 * each link or just returns the link URLs. Build and GetCinemaUrls both load the page first and
 * then call SetMoviePagesPack, which picks an XPath from PagesRadicalPath and fills
 * _moviePagesPack, the node set both methods read. In Build each link goes through a
 * lookup-or-create step, AllocineCinemaPartConstructorBuilder to fill the Cinema, and
 * CinemaPersisters to store it.
 */
using System;
using CineBot.Parser.Constructors;
using HtmlAgilityPack;
using MoreLinq;
using Common.SharedObject.Cinema;
using OpenQA.Selenium;
using System.Linq;
using System.Collections.Generic;

namespace CineBot.Parser.Builders.AllocineCineBuilder
{
    public class AllocineCinemaBuilderPage : GenericBuilder
    {
        protected string PagesRadicalPath;
        public const string CinemaPagesPattern =
            "//div[@id='col_content']//div[@class='data_box']//h2//a";
        private HtmlNodeCollection _moviePagesPack;

        public AllocineCinemaBuilderPage(IWebDriver driver, string url, string pagesRadicalPath) : base(driver, url)
        {
            PagesRadicalPath = pagesRadicalPath;
        }

        /// <summary>
        /// Needs LoadPage to have run, since it queries PageResult.
        /// </summary>
        private void SetMoviePagesPack()
        {
            var xpath = GetPattern();
            // An unrecognised PagesRadicalPath leaves _moviePagesPack null, so Build processes
            // nothing and GetCinemaUrls returns an empty list.
            if (xpath == null) return;
            _moviePagesPack = PageResult.SelectNodes(xpath);
            // A known pattern matching nothing throws outside the per-link try, so the exception
            // leaves Build or GetCinemaUrls.
            if (_moviePagesPack == null)
                throw new Exception($"SelectNodes return null with this pattern {xpath}");
        }

        public override void Build()
        {
            LoadPage();
            SetMoviePagesPack();
            _moviePagesPack?.ForEach(item =>
            {
                try
                {
                    var urlAttribute = item.Attributes["href"];
                    if (urlAttribute == null) return;
                    // The href value is appended to the fixed site root as it stands.
                    var linkUrl = "http://www.allocine.fr/" + urlAttribute.Value;
                    if (!IsValidatedUrl(linkUrl)) return;
                    Logger.Info($" cinema with url: {linkUrl}");
                    // A Cinema already stored for this URL is reused so the scrape updates it;
                    // otherwise a new one carrying only Link is built.
                    Cinema cinema = Proxy.GetCinemaByUrl(linkUrl);
                    if (null == cinema) { cinema = new Cinema(){Link = linkUrl}; }
                    var moviePartConstrutor = new AllocineCinemaPartConstructorBuilder(Driver, linkUrl, cinema);
                    Logger.Info(" launch constructor builds");
                    // Building runs before persisting so the stored Cinema holds the scraped data.
                    moviePartConstrutor.Build();
                    var moviePersister = new CinemaPersisters(cinema);
                    Logger.Info("persist in database");
                    moviePersister.Persist();

                }
                catch (Exception exc)
                {
                    // Each link's failure is logged and the loop moves on to the next link.
                    Logger.Error($"**** error {exc.ToString()}");
                }
            });
        }

        public List<string> GetCinemaUrls()
        {
            LoadPage();
            SetMoviePagesPack();
            return _moviePagesPack
                ?.Select(item =>
                {
                    var urlAttribute = item.Attributes["href"];
                    // A node without href yields an empty string rather than being dropped, so
                    // three nodes with one missing href give three entries, one of them empty.
                    if (urlAttribute == null) return string.Empty;
                    return "http://www.allocine.fr/" + urlAttribute.Value;
                }).ToList() ?? new List<string>();
        }

        /// <summary>
        /// All four known listing paths share one pattern; any other path gives null.
        /// </summary>
        private string GetPattern()
        {
            switch (PagesRadicalPath)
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
