/*
 * Fills a News object from an article page's HTML, trying both an older and a newer page layout
 * for each part. It reads the title, the date, an image, the description, the raw article HTML,
 * the linked persons and the linked movies or series. Several steps return early: a missing title
 * leaves all other fields unset. With no image in any layout, the News keeps no image, no fallback
 * description and no content. Callers read News after Build even when it stopped early.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Common.SharedObject;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;

namespace CineBot.Parser.Builders.EntityFactories
{
    public class NewsFactory : EntityFactory
    {
        public News News { get; }

        public NewsFactory(HtmlNode node, string url) : base(node)
        {
            // The date starts as the build time and is kept whenever the page date cannot be
            // parsed.
            News = new News() {Date = DateTime.Now, Link = url };
        }

        public override void Build()
        {
            // Tries the older layout's title first, then the newer titlebar layout.
            var titleNode = Node.SelectSingleNode(".//div[@id='contentlayout']" +
                                                     "//div[contains(@class,'title')]");
            if (titleNode == null)
            {
                titleNode = Node.SelectSingleNode(".//main[@id='content-layout']" +
                                                  "//div[contains(@class,'titlebar-title titlebar-title-lg')]");
                if (titleNode == null)
                {
                    return;
                }
            }
            
            // Title is set before any later early return, so a News that stops early still has a
            // title.
            News.Title = titleNode.InnerText.InnerTextCleaner();

            const string dateInnertextRegexPath = "//div[contains(@class,'titlebar-subtile')]" +
                                                  "//span[@class='titlebar-subtile-txt']";

            // This path starts with "//", so it searches the whole document rather than below
            // Node.
            var dateInnertextNode = Node.SelectSingleNode(dateInnertextRegexPath);

            if (dateInnertextNode != null)
            {
                // Keeps the text between " — " and " à ", the date part of a byline shaped like
                // author, dash, date, "à", time.
                const string regex = @"(.*) — (?<date>.*) à (.*)";

                if (Regex.IsMatch(dateInnertextNode.InnerText.InnerTextCleaner(), regex))
                {
                    var date = Regex.Match(dateInnertextNode.InnerText.InnerTextCleaner(), regex).Groups["date"].Value;

                    if (!date.IsNullOrEmpty())
                    {
                        DateTime newsDate;
                        // The month abbreviation is read in the French culture, whose abbreviations
                        // carry their own dot; if parsing fails the default date is kept.
                        if (DateTime.TryParseExact(date, "dd MMM yyyy", new CultureInfo("fr-FR"), DateTimeStyles.None, out newsDate))
                            News.Date = newsDate;
                    }
                }
            }

            var imageNode = Node.SelectSingleNode(".//div[@id='col_main']" +
                                                  "//div[contains(@class,'media-banner')]" +
                                                  "//div[@class='container']" +
                                                  "//div[contains(@class,'slideshowPicture')]" +
                                                  "//img");
            // Tries three layouts in order: the older banner slideshow, the newer article banner,
            // and any CMS figure image.
            if (imageNode == null)
            {
                imageNode = Node.SelectSingleNode(".//main[@id='content-layout']" +
                                                  "//article[@class='article-container']" +
                                                  "//div[@class='article-banner']" +
                                                  "//img");
                if (imageNode == null)
                {
                    imageNode = Node.SelectSingleNode(".//figure[contains(@class,'cms-figure')]//img");
                    if (imageNode == null)
                    {
                        return;
                    }
                }

                // The article lead is read only when the older layout's image was missing, so an
                // older-layout page skips to the fallback description below.
                var descriptionNode = Node.SelectSingleNode(".//main[@id='content-layout']" +
                                                            "//article[@class='article-container']" +
                                                            "//p[@class='article-lead']");
                   
                if (descriptionNode != null)
                {
                    News.Description = descriptionNode.InnerText.InnerTextCleaner();
                }
            }

            // Fallback for pages without an article lead, or for older-layout pages.
            if (string.IsNullOrEmpty(News.Description))
            {
                const string descriptionPath = ".//p[@class='description']";

                var descriptionNode = Node.SelectSingleNode(descriptionPath);
                if (descriptionNode != null)
                {
                    News.Description = descriptionNode.InnerText.InnerTextCleaner();
                }
            }


            // imageNode cannot be null here because every missing case returned above; only the
            // src attribute is kept.
            News.Images.Add(imageNode.Attributes["src"].Value);

            const string articleContainerPath = ".//main[@id='content-layout']" +
                                                 "//article[@class='article-container']";

            var articleContainerNode = Node.SelectSingleNode(articleContainerPath);
            if (articleContainerNode == null) {
                return;
            }

            // The whole article HTML is stored unchanged. Person and film links below are searched
            // only inside this container.
            News.Content = articleContainerNode.InnerHtml;

            (articleContainerNode.SelectNodes(".//a") ?? Enumerable.Empty<HtmlNode>())
                .Where(a => a.Attributes["title"] != null)
                .Where(a => a.Attributes["title"].Value.Contains("Acteur") || a.Attributes["title"].Value.Contains("Producteur") ||
                            a.Attributes["title"].Value.Contains("Réalisateur") || a.Attributes["title"].Value.Contains("Scénariste"))
                .ForEach(personNode => {
                    // A link counts as a person when its title contains one of four French role
                    // words. The same person can be added more than once if linked more than once.
                    News.Persons.Add(new PersonBase()
                    {
                        FullName = personNode.InnerText.InnerTextCleaner().Trim(),
                        Link = personNode.Attributes["href"].Value
                    });
                });

            
            // Genre names searched for as substrings of a link's title. A title containing
            // "Comédie dramatique" also matches "Comédie", but each link is still added at most
            // once.
            var categoriesList = new[]{
                "Fantastique","Science fiction","Thriller","Action","Arts Martiaux","Aventure",
                "Biopic","Classique","Comédie","Comédie dramatique","Comédie musicale",
                "Dessin animé","Divers","Documentaire","Drama","Drame","Epouvante-horreur",
                "Erotique","Espionnage","Famille","Guerre","Historique","Judiciaire",
                "Médical","Musical","Péplum","Policier","Romance"
            };

            (articleContainerNode.SelectNodes(".//a") ?? Enumerable.Empty<HtmlNode>())
                .Where(a => a.Attributes["title"] != null)
                .Where(a => categoriesList.Any(b => a.Attributes["title"].Value.Contains(b)))
                .ForEach(filmNode =>
                {
                    // A genre-titled link goes to Series when its href contains "series",
                    // otherwise to Movies when it contains "fichefilm". Any other genre-titled
                    // link is dropped.
                    if (filmNode.Attributes["href"].Value.Contains("series"))
                    {
                        News.Series.Add(new FilmBase()
                        {
                            Name = filmNode.InnerText.InnerTextCleaner(),
                            Link = filmNode.Attributes["href"].Value
                        });
                    }
                    else if (filmNode.Attributes["href"].Value.Contains("fichefilm")) {
                        News.Movies.Add(new FilmBase()
                        {
                            Name = filmNode.InnerText.InnerTextCleaner(),
                            Link = filmNode.Attributes["href"].Value
                        });
                    }
                });
        }
    }
}
