/*
 * Reads a person's awards page into that person's Awards list. Build calls LoadPage and then
 * treats each rewards table in PageResult as one award edition. The table heading gives the name
 * and edition number, the second header cell gives the year, and each body row gives one nominated
 * or won item, which may be linked to a film known to the movies provider. An award already on the
 * person with the same name and edition is extended rather than duplicated. An error in one table
 * is logged and the remaining tables are still read, and the list is deduplicated by name plus
 * edition at the end.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Common.SharedObject;
using Common.SharedObject.Persons;
using Common.Providers.Movies;
using Common.SharedObject.Award;
using Evrifen.Service.Utilities;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocinePersonBuilders
{
    public class AllocinePersonBuilderAwardsPage : GenericBuilder
    {
        /// <summary>
        /// Base that relative film hrefs are appended to, so they can be looked up by full URL.
        /// </summary>
        private const string AllocinePrefixUrl = "http://www.allocine.fr/";

        /// <summary>
        /// The person passed in is changed in place: Build adds to its Awards and replaces the
        /// list.
        /// </summary>
        private readonly Person _person;
        private readonly IMoviesProvider _moviesProvider;

        public AllocinePersonBuilderAwardsPage(IWebDriver driver, string url, Person person)
            : base(driver, url)
        {
            _person = person;
            _moviesProvider = new MoviesProvider();
        }

        public override void Build()
        {
            LoadPage();

            // HtmlAgilityPack returns null, not an empty collection, when nothing matches, so the
            // null check is what detects a changed page layout.
            var tableNodes = PageResult.SelectNodes("//main[@id='content-layout']//section//table[contains(@class,'rewards-table responsive-table')]");
            if (tableNodes == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", "//main[@id='content-layout']//section//table[contains(@class,'rewards-table responsive-table')]"));
                return;
            }

            // Needed before FirstOrDefault and Add below, which would otherwise throw on a person
            // with no awards yet.
            if (_person.Awards == null)
                _person.Awards = new System.Collections.Generic.List<AwardForPerson>();

            tableNodes.ForEach(node =>
            {
                try
                {
                    // The award title is the link inside the h2. A table without one is skipped,
                    // because the return leaves only this table's lambda.
                    var h2Node = node.SelectSingleNode(".//thead//tr//th//h2")?.SelectSingleNode(".//a");
                    if (h2Node == null)
                        return;

                    var awardNameEdition = h2Node.InnerText.InnerTextCleaner();
                    // Only the parenthesised edition is removed, so "Festival (édition 12)" gives
                    // "Festival " with the space before the parenthesis kept, and that text is the
                    // name used for matching.
                    var awardName = Regex.Replace(awardNameEdition, @"\(édition [0-9]+\)", string.Empty);
                    // For "édition 12)" the group ends at the last digit and captures "12",
                    // without the closing parenthesis.
                    var editionNumberValue = Regex.Match(awardNameEdition, @"édition (?<value>.*[0-9]+)").Groups["value"].Value;

                    // A missing or non-numeric edition becomes 0, so all such awards with the same
                    // name match one another.
                    int editionNumber = 0;
                    if (!string.IsNullOrEmpty(editionNumberValue) && editionNumberValue.IsNumeric())
                        editionNumber = int.Parse(editionNumberValue);

                    // An existing award object is reused so new items merge into it. A new one is
                    // only put on the list after its rows are read.
                    AwardForPerson award = _person.Awards.FirstOrDefault(a => a.Name == awardName && a.EditionNumber == editionNumber) ?? new AwardForPerson
                    {
                        Name = awardName,
                        EditionNumber = editionNumber
                    };

                    // The year is set only when the second header cell is numeric. Otherwise an
                    // existing award keeps its previous Year.
                    var yearNode = node.SelectSingleNode(".//thead//tr//th[2]");
                    if (yearNode != null)
                    {
                        var yearValue = yearNode.InnerText.InnerTextCleaner();
                        if (!yearValue.IsNullOrEmpty() && yearValue.IsNumeric())
                            award.Year = int.Parse(yearValue);
                    }

                    // A table with no body rows ends here, so a new award from that table is never
                    // added.
                    var participantNodes = node.SelectNodes(".//tbody//tr");
                    if (participantNodes == null)
                        return;

                    participantNodes.ForEach(trNode =>
                    {
                        // A row whose first cell reads exactly "Nommé" becomes Naminate. Any other
                        // text becomes Won.
                        var awardItem = new AwardItem
                        {
                            Status = trNode.SelectSingleNode(".//td[1]").InnerText.InnerTextCleaner() == "Nommé"
                                ? AwardType.Naminate
                                : AwardType.Won
                        };

                        var categoryNode = trNode.SelectSingleNode(".//td[2]");
                        // Only the category text before the first colon is kept, so "Best actor:
                        // Film" gives "Best actor".
                        awardItem.Value = categoryNode.InnerText.InnerTextCleaner().Split(':')[0];

                        var filmNode = categoryNode.SelectSingleNode(".//a");
                        if (filmNode != null)
                        {
                            var filmUrl = AllocinePrefixUrl + filmNode.Attributes["href"].Value;

                            // The film is linked only when the provider already knows this URL.
                            // Otherwise the item is kept with no Film.
                            var film = _moviesProvider.GetMovieByUrl(filmUrl);
                            if (film != null)
                            {
                                awardItem.Film = new FilmBase
                                {
                                    Id = film.Id,
                                    Link = filmUrl,
                                    Name = filmNode.InnerText.InnerTextCleaner()
                                };
                            }
                        }

                        //if doesn't exist in current person ( user ) so add
                        if (award.Items.All(a => a.Value != awardItem.Value || a.Status != awardItem.Status))
                            award.Items.Add(awardItem);

                    });

                    // The award is looked up again because it may be new. An existing one only
                    // needs Year copied, since its items were added to that same object above.
                    var targetAward = _person.Awards.FirstOrDefault(a => a.Name == award.Name && a.EditionNumber == award.EditionNumber);
                    if (targetAward == null)
                        _person.Awards.Add(award);

                    else
                        targetAward.Year = award.Year;
                }

                catch (Exception ex)
                {
                    // Exceptions are logged per table, so one malformed table does not stop the
                    // others.
                    Logger.Error(ex.ToString());
                }

            });

            // Keys are built as name, space, edition, for example "Festival 12". DistinctBy keeps
            // the first award for each key.
            _person.Awards = _person.Awards.DistinctBy(a => a.Name + " " + a.EditionNumber).ToList();
        }
    }
}
