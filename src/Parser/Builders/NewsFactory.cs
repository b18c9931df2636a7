/*
 * Fills a News item from an article page in one pass: title, date, banner image and description,
 * raw article HTML, then the people and films linked from the article. Each lookup tries the page
 * layouts in turn. A missing title, image or article ends the build early, so later fields keep
 * their defaults. For example, a page without any banner image keeps its title and date but gets
 * no content, persons or films.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Common.SharedObject;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;

namespace CineBot.Parser.Builders
{
    public class NewsFactory : EntityFactory
    {
        public News News { get; private set; }

        public NewsFactory(HtmlNode node, string url)
            : base(node)
        {
            // Date starts at the current time and is kept whenever no subtitle date can be parsed.
            News = new News
            {
                Date = DateTime.Now,
                Link = url
            };
        }

        public override void Build()
        {
            // The first path covers one layout; the content-layout path is the fallback.
            var titleNode =
                Node.SelectSingleNode(".//div[@id='contentlayout']//div[contains(@class,'title')]");
            if (titleNode == null)
            {
                titleNode =
                    Node.SelectSingleNode(
                        ".//main[@id='content-layout']//div[contains(@class,'titlebar-title titlebar-title-lg')]");

                if (titleNode == null) return;
            }

            News.Title = Utility.InnerTextCleaner(titleNode.InnerText);
            // Unlike the other paths, this one starts with '//', so it searches the whole document
            // from its root rather than only below Node.
            var newsDateNodePath =
                "//div[contains(@class,'titlebar-subtile')]//span[@class='titlebar-subtile-txt']";
            var newsDateNode = Node.SelectSingleNode(newsDateNodePath);

            if (newsDateNode != null)
            {
                var subTitle = Utility.InnerTextCleaner(newsDateNode.InnerText);

                // The greedy groups split on the last ' — ' and the last ' à ': for 'Par X — D à
                // H', the date group captures 'D'.
                var pattern = "(.*) — (?<date>.*) à (.*)";
                if (Regex.IsMatch(subTitle, pattern))
                {
                    // The match runs again on the same cleaned text to read the named date group.
                    var formatedDate = Regex.Match(Utility.InnerTextCleaner(newsDateNode.InnerText), pattern)
                        .Groups["date"].Value;
                    if (!Utility.IsNullOrEmpty(formatedDate))
                    {
                        DateTime newsDate;
                        // The date is read in French, e.g. "12 janv. 2017"; if parsing fails the
                        // default date is kept.
                        if (DateTime.TryParseExact(formatedDate,
                            ("dd MMM yyyy"),
                            (new CultureInfo("fr-FR")), DateTimeStyles.None,
                            out newsDate))
                            News.Date = newsDate;
                    }
                }
            }

            // Three image paths are tried in order. The article-lead description is read only when
            // the first path fails, and with no image at all the build stops.
            var imageNode =
                Node.SelectSingleNode(
                    ".//div[@id='col_main']//div[contains(@class,'media-banner')]//div[@class='container']//div[contains(@class,'slideshowPicture')]//img");
            if (imageNode == null)
            {
                imageNode =
                    Node.SelectSingleNode(
                        ".//main[@id='content-layout']//article[@class='article-container']//div[@class='article-banner']//img");
                if (imageNode == null)
                {
                    imageNode =
                        Node.SelectSingleNode(".//figure[contains(@class,'cms-figure')]//img");

                    if (imageNode == null) return;
                }

                var descriptionNode =
                    Node.SelectSingleNode(
                        ".//main[@id='content-layout']//article[@class='article-container']//p[@class='article-lead']");

                if (descriptionNode != null)
                    News.Description = Utility.InnerTextCleaner(descriptionNode.InnerText);
            }

            // The 'description' paragraph is used when the first image path matched, or when no
            // lead paragraph was found.
            if (string.IsNullOrEmpty(News.Description))
            {
                var description_node = Node.SelectSingleNode(".//p[@class='description']");

                if (description_node != null)
                    News.Description = Utility.InnerTextCleaner(description_node.InnerText);
            }

            // Only the single chosen image is added to Images.
            News.Images.Add(imageNode.Attributes["src"].Value);

            var articleNode =
                Node.SelectSingleNode(
                    ".//main[@id='content-layout']//article[@class='article-container']");

            if (articleNode == null) return;

            // Content keeps the article's inner HTML unchanged, tags included.
            News.Content = articleNode.InnerHtml;

            // Extract all the persons involved in the current news
            (articleNode.SelectNodes(".//a") ?? Enumerable.Empty<HtmlNode>()).Where(
                a =>
                    a.Attributes["title"] != null
            ).Where(a =>
                a.Attributes["title"].Value.Contains("Acteur") || a.Attributes["title"].Value.Contains("Producteur")
                || a.Attributes["title"].Value.Contains("Réalisateur") ||
                a.Attributes["title"].Value.Contains("Scénariste")).ToList().ForEach(
                personNode => { News.Persons.Add(new PersonBase {FullName = Utility.InnerTextCleaner(personNode.InnerText), Link = personNode.Attributes["href"].Value}); });

            // Genres are matched as substrings of an anchor's title. A title holding 'Comédie
            // dramatique' matches both 'Comédie' and 'Comédie dramatique', but it still yields one
            // entry, because each anchor is tested once.
            var categoriesList = new List<string>
            {
                "Fantastique",
                "Science fiction",
                "Thriller",
                "Action",
                "Arts Martiaux",
                "Aventure",
                "Biopic",
                "Classique",
                "Comédie",
                "Comédie dramatique",
                "Comédie musicale",
                "Dessin animé",
                "Divers",
                "Documentaire",
                "Drama",
                "Drame",
                "Epouvante-horreur",
                "Erotique",
                "Espionnage",
                "Famille",
                "Guerre",
                "Historique",
                "Judiciaire",
                "Médical",
                "Musical",
                "Péplum",
                "Policier",
                "Romance"
            };

            (articleNode.SelectNodes(".//a") ?? Enumerable.Empty<HtmlNode>()).Where(
                a =>
                    a.Attributes["title"] != null
            )
                .Where(a => categoriesList.Any(b => a.Attributes["title"].Value.Contains(b))
            ).ToList()
                .ForEach(filmNode =>
                {
                    // Hrefs containing 'series' go to Series; failing that, ones containing
                    // 'fichefilm' go to Movies, and an anchor matching neither is ignored.
                    if (filmNode.Attributes["href"].Value.Contains("series"))
                        News.Series.Add(new FilmBase
                        {
                            Name = Utility.InnerTextCleaner(filmNode.InnerText),
                            Link = filmNode.Attributes["href"].Value
                        });
                    else if (filmNode.Attributes["href"].Value.Contains("fichefilm"))
                        News.Movies.Add(new FilmBase
                        {
                            Name = Utility.InnerTextCleaner(filmNode.InnerText),
                            Link = filmNode.Attributes["href"].Value
                        });
                });
        }
    }
}
