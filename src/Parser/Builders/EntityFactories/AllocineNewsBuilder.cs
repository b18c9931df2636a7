/*
 * Parses one news article node into a News object. In order, it reads the title, publication date,
 * banner image, description and raw content HTML. It then collects linked persons and films from
 * anchors inside the article body. Persons and movies are kept only when the providers resolved
 * from the Unity container already know their link, while series links are kept unresolved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Common.Containers;
using Common.Providers.Movies;
using Common.Providers.Persons;
using Common.SharedObject;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using Unity;

namespace CineBot.Parser.Builders.EntityFactories
{
    public class AllocineNewsBuilder : EntityBuilder
    {
        private readonly IMoviesProvider _moviesProvider;
        private readonly IPersonsProvider _personsProvider;

        public News News { get; }
        /// <summary>
        /// Date defaults to the current time and is replaced only if a subtitle date parses. The
        /// page URL becomes the news link.
        /// </summary>
        public AllocineNewsBuilder(HtmlNode node, string url) : base(node)
        {
            News = new News
            {
                Date = DateTime.Now,
                Link = url,
                Provider = NewsProviderType.AlloCine
            };
            var container = UnityContainerCommon.GetContainer();
            _moviesProvider = container.Resolve<IMoviesProvider>();
            _personsProvider = container.Resolve<IPersonsProvider>();
        }

        public override void Build()
        {
            // Two title layouts are tried in turn. When neither exists, Build stops with only the
            // constructor defaults set.
            var titleNode = Node.SelectSingleNode(".//div[@id='contentlayout']//div[contains(@class,'title')]") ??
                            Node.SelectSingleNode(
                                ".//main[@id='content-layout']//div[contains(@class,'titlebar-title titlebar-title-lg')]");
            if (titleNode == null)
                return;
            News.Title = titleNode.InnerText.InnerTextCleaner();
            const string subTitlePath =
                "//div[contains(@class,'titlebar-subtile')]//span[@class='titlebar-subtile-txt']";
            var subTitleNode = Node.SelectSingleNode(subTitlePath);
            if (subTitleNode != null)
            {
                // For text shaped as "author — day month year à time", the date group captures the
                // part between the dash and "à".
                const string datePattern = @"(.*) — (?<date>.*) à (.*)";
                if (Regex.IsMatch(subTitleNode.InnerText.InnerTextCleaner(), datePattern))
                {
                    var dateText = Regex.Match(subTitleNode.InnerText.InnerTextCleaner(), datePattern).Groups["date"].Value;
                    if (!dateText.IsNullOrEmpty())
                    {
                        // French month names are read in the French culture, whose abbreviations
                        // carry their own dot. When the parse fails, Date stays as now.
                        if (DateTime.TryParseExact(dateText, "dd MMM yyyy", new CultureInfo("fr-FR"), DateTimeStyles.None, out var dateResult))
                            News.Date = dateResult;
                    }
                }
            }

            // Three image layouts are tried in turn. If none matches, Build returns before any
            // description, content, person or film is set.
            var imageNode =
                Node.SelectSingleNode(
                    ".//div[@id='col_main']//div[contains(@class,'media-banner')]//div[@class='container']//div[contains(@class,'slideshowPicture')]//img");
            if(imageNode == null)
            {
                imageNode = Node.SelectSingleNode(
                    ".//main[@id='content-layout']//article[@class='article-container']//div[@class='article-banner']//img");
                if (imageNode == null)
                {
                    imageNode = Node.SelectSingleNode(".//figure[contains(@class,'cms-figure')]//img");
                    if (imageNode == null)
                        return;
                }

                // This article-lead description is read only when the first image layout was
                // missing.
                var descriptionNode = Node.SelectSingleNode(
                    ".//main[@id='content-layout']//article[@class='article-container']//p[@class='article-lead']");
                if(descriptionNode != null)
                    News.Description = descriptionNode.InnerText.InnerTextCleaner();
            }

            // Falls back to a generic description paragraph when the article lead gave nothing.
            if (string.IsNullOrEmpty(News.Description))
            {
                var descriptionNode = Node.SelectSingleNode(
                    ".//p[@class='description']");
                if(descriptionNode != null)
                    News.Description = descriptionNode.InnerText.InnerTextCleaner();
            }

            News.Images.Add(imageNode.Attributes["src"].Value);

            var contentDivNode = Node.SelectSingleNode(
                ".//main[@id='content-layout']//article[@class='article-container']");

            if (contentDivNode == null)
                return;

            // Content keeps the article's raw inner HTML, including its markup.
            News.Content = contentDivNode.InnerHtml;

            (contentDivNode.SelectNodes(".//a") ?? Enumerable.Empty<HtmlNode>())
                .Where(a => a.Attributes["title"] != null)
                .Where(a => a.Attributes["title"].Value.Contains("Acteur") ||
                            a.Attributes["title"].Value.Contains("Producteur") ||
                            a.Attributes["title"].Value.Contains("Réalisateur") ||
                            a.Attributes["title"].Value.Contains("Scénariste"))
                .ForEach(personNode =>
                {
                    // A person is added only if the provider finds one with this exact href. The
                    // name comes from the link text, not from the stored person.
                    var person = _personsProvider.GetPersonByLink(personNode.Attributes["href"].Value);

                    if (person != null)
                    {
                        News.Persons.Add(new PersonBase
                        {
                            Id = person.Id,
                            FullName = personNode.InnerText.InnerTextCleaner().Trim(),
                            Link = personNode.Attributes["href"].Value
                        });
                    }
                });

            // A link counts as a film or series reference when its title attribute contains any of
            // these genre words as a substring, so "Comédie" also matches "Comédie dramatique".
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
            (contentDivNode.SelectNodes(".//a") ?? Enumerable.Empty<HtmlNode>())
                .Where(a => a.Attributes["title"] != null)
                .Where(a => categoriesList.Any(b => a.Attributes["title"].Value.Contains(b)))
                .ForEach(filmNode =>
                {
                    // The "series" check comes first, so series links are added with name and link
                    // but no Id or lookup. Only "fichefilm" links are resolved through the movie
                    // provider and added when found.
                    if (filmNode.Attributes["href"].Value.Contains("series"))
                        News.Series.Add(new FilmBase
                        {
                            Name = filmNode.InnerText.InnerTextCleaner(),
                            Link=filmNode.Attributes["href"].Value
                        });
                    else if (filmNode.Attributes["href"].Value.Contains("fichefilm"))
                    {
                        var movie = _moviesProvider.GetMovieByUrl(filmNode.Attributes["href"].Value);
                        if (movie != null)
                        {
                            News.Movies.Add(new FilmBase
                            {
                                Id = movie.Id,
                                Name = filmNode.InnerText.InnerTextCleaner(),
                                Link = filmNode.Attributes["href"].Value
                            });
                        }
                    }
                });
        }
    }
}
