/*
 * Scrapes a person's filmography page into the Person's Filmography list, keeping one
 * FilmographyItem per section type, each holding one child per work. Build loads the page, reads
 * each section's heading and maps it to a FilmographyType through GetType, then reuses the stored
 * item of that type or starts a new one. Each table row becomes a child keyed by the work's link;
 * its Id is looked up in the movies provider first and the series provider second. Rows that throw
 * are logged and skipped. Finally FilmographyCount is set to the number of distinct work links
 * across all items.
 */
using System;
using System.Linq;
using Common.Providers._Series;
using Common.Providers.Movies;
using Common.SharedObject;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;

using OpenQA.Selenium;

// ReSharper disable ConvertIfStatementToConditionalTernaryExpression
// ReSharper disable PossibleNullReferenceException

namespace CineBot.Parser.Builders.AllocinePersonBuilders
{
    public class AllocinePersonBuilderFilmographyPage : GenericBuilder
    {


        #region MyRegion

        /// <summary>
        /// The person being filled; Build reads and changes its Filmography and FilmographyCount in
        /// place.
        /// </summary>
        private readonly Common.SharedObject.Persons.Person _person;

        /// <summary>
        /// Used to resolve a work's Id from its link; the series provider is tried only when this
        /// one returns null.
        /// </summary>
        private readonly IMoviesProvider _moviesProvider;

        private readonly ISeriesProvider _seriesProvider;

        #endregion

        #region .ctor

        /// <summary>
        /// Each builder creates its own movies and series providers; the person is shared with the
        /// builder that created this one.
        /// </summary>
        public AllocinePersonBuilderFilmographyPage(IWebDriver driver, string url, Person person)
            : base(driver, url)
        {
            _person = person;
            _moviesProvider = new MoviesProvider();
            _seriesProvider = new SeriesProvider();
        }

        #endregion

        #region override Methods

        public override void Build()
        {
            // LoadPage must come first because every query below reads PageResult.
            LoadPage();

            string pattern = "//main[@id='content-layout']//section";
            var sectionNodes = PageResult.SelectNodes(pattern);
            // With no sections, the person's Filmography and FilmographyCount are left exactly as
            // they were.
            if (sectionNodes == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", pattern));
                return;
            }
            // A person loaded without a filmography gets an empty list here, so the lookups and
            // adds below can run on it.
            if (_person.Filmography == null)
            {
                _person.Filmography = new System.Collections.Generic.List<FilmographyItem>();
            }
            sectionNodes.ForEach(node =>
            {

                pattern = ".//div[contains(@class,'titlebar')]//h2";
                var titleNode = node.SelectSingleNode(pattern);
                if (titleNode == null)
                {
                    Logger.Info(string.Format("pattern {0} doesn't match", pattern));
                    return;
                }
                var filmographyTitle = titleNode.InnerText.InnerTextCleaner();
                // Looking the item up by type lets a rebuild of a stored person merge new rows
                // into the existing item rather than duplicate it. Headings that map to Unknown
                // all share one item.
                var filmographyItem = _person.Filmography.FirstOrDefault(a => a.Type == GetType(filmographyTitle)) ?? 
                    new FilmographyItem { Type = GetType(filmographyTitle) };

                // Each table row is one work: td[1] year, td[2] title link, td[3] character or
                // role, td[4] rating. A section without rows adds no work.
                node.SelectNodes(".//tbody//tr")?.ForEach(tr =>
                {
                    try
                    {

                        var filmographyChild = new FilmographyItemChild();
                        HtmlNode titleLinkNode = tr.SelectSingleNode(".//td[2]//a");
                        if (titleLinkNode != null)
                        {
                            // The same prefix-plus-href string is used as the work's identity,
                            // both for matching existing children and for the final distinct
                            // count.
                            string filmLocalUrl = "http://www.allocine.fr/" + titleLinkNode.Attributes["href"].Value;
                            // FirstOrDefault returns null when no stored child has this link,
                            // which sends control to the branch that builds a new child.
                            filmographyChild = filmographyItem.Children.FirstOrDefault(a => a.Film != null
                                                                                            && a.Film.Link ==
                                                                                            filmLocalUrl);
                            if (filmographyChild != null)
                            {
                                // A child that is already stored keeps its name and link; only a
                                // missing Id is looked up again, so a work that was unknown to
                                // both providers earlier can be linked later.
                                if (filmographyChild.Film.Id.IsNullOrEmpty())
                                {
                                    var filmDataBase = _moviesProvider.GetMovieByUrl(filmLocalUrl);
                                    if (filmDataBase != null)
                                    {
                                        filmographyChild.Film.Id = filmDataBase.Id;
                                    }
                                    else
                                    {
                                        var serieDataBase = _seriesProvider.GetSeriesByUrl(filmLocalUrl);
                                        if (serieDataBase != null)
                                        {
                                            filmographyChild.Film.Id = serieDataBase.Id;
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // The id stays null when neither provider knows the link, and the
                                // child is still stored with its link and name.
                                string id = null;
                                var filmDataBase = _moviesProvider.GetMovieByUrl(filmLocalUrl);
                                if (filmDataBase != null)
                                {
                                    id = filmDataBase.Id;
                                }
                                else
                                {
                                    var serieDataBase = _seriesProvider.GetSeriesByUrl(filmLocalUrl);
                                    if (serieDataBase != null)
                                    {
                                        id = serieDataBase.Id;
                                    }
                                }
                                filmographyChild = new FilmographyItemChild
                                {
                                    Film = new FilmBase
                                    {
                                        Id = id,
                                        Link = filmLocalUrl,
                                        Name = titleLinkNode.InnerText.InnerTextCleaner()
                                    }
                                };

                            }

                        }



                        // The year is set only when the first cell is numeric, e.g. "2012" gives
                        // 2012; an empty or text cell leaves the year as it was.
                        if (tr.SelectSingleNode(".//td[1]").InnerText.InnerTextCleaner().IsNumeric())
                        {
                            filmographyChild.Year = int.Parse(tr.SelectSingleNode(".//td[1]").InnerText.InnerTextCleaner());
                        }
                        // Only the acting section, "Acteur" or "Actrice", stores a character name;
                        // every other title is labelled as a role.
                        filmographyChild.LabelType = GetType(filmographyTitle) == FilmographyType.Acting ? FilmographyChildLabelType.CharacterName : FilmographyChildLabelType.Role;
                        // The third cell holds the character name or the role, depending on the
                        // label type chosen above.
                        filmographyChild.Value = tr.SelectSingleNode(".//td[3]").InnerText.InnerTextCleaner();
                        var noteNode = tr.SelectSingleNode(".//td[4]//span[contains(@class,'stareval-note')]");
                        if (noteNode != null)
                        {
                            try
                            {
                                // Double.Parse follows the current culture: a rating such as "3,5"
                                // is first turned into "3.5"; if that fails, the raw text is
                                // tried, which parses under a culture that uses the comma.
                                filmographyChild.Note = Double.Parse(noteNode.InnerText.InnerTextCleaner().Replace(",", "."));
                            }
                            catch (Exception)
                            {
                                filmographyChild.Note = Double.Parse(noteNode.InnerText.InnerTextCleaner());

                            }
                        }
                        // A reused child is already in Children and was changed in place, so only
                        // a child with a new link is appended.
                        if (filmographyItem.Children.All(a => a.Film.Link != filmographyChild.Film.Link))
                        {
                            filmographyItem.Children.Add(filmographyChild);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(string.Format("Error Filmography line: {0} ", ex));
                    }

                });
                if (_person.Filmography == null)
                {
                    _person.Filmography = new System.Collections.Generic.List<FilmographyItem>();
                }
                // add
                if (_person.Filmography.All(a => a.Type != GetType(filmographyTitle)))
                {
                    _person.Filmography.Add(filmographyItem);
                }

            });
            // A work listed under several sections, e.g. both Acting and Direction, is counted
            // once because the count is distinct by link.
            _person.FilmographyCount = _person.Filmography.SelectMany(a => a.Children)
                .DistinctBy(a => a.Film.Link).Count();


        }

        #endregion



        /// <summary>
        /// Maps a section heading to a FilmographyType by exact comparison with fixed French
        /// labels; any other text, including a differently spelled or spaced heading, yields
        /// Unknown.
        /// </summary>
        private static FilmographyType GetType(string label)
        {
            if (label == "Réalisation" || label == "Réalisateur" || label == "Réalisatrice")
            {
                return FilmographyType.Direction;
            }
            if (label == "Acteur" || label == "Actrice")
            {
                return FilmographyType.Acting;
            }
            if (label == "Scénario")
            {
                return FilmographyType.Writing;
            }
            if (label == "Musique")
            {
                return FilmographyType.Soundtrack;
            }
            if (label == "Production")
            {
                return FilmographyType.Production;
            }
            return FilmographyType.Unknown;
        }







    }



}
