/*
 * Reads the awards section of a loaded film page and appends one AwardForFilm per award block to
 * the cinema passed in. Build loads the page and selects the award blocks with the Pattern XPath.
 * It takes each award's name and edition number from the block's title, then turns each result row
 * into an AwardForFilmItem holding a status, a person text and a film. Failures are handled at two
 * levels: an exception inside a row drops only that row, while one elsewhere in a block drops the
 * whole award. Results go only into the shared _cinema.Awards collection; Build returns nothing.
 */
using System;
using Common.SharedObject.Award;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;
using MoreLinq;
using System.Text.RegularExpressions;
using Common.SharedObject;
using Common.SharedObject.Cinemas;


namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaAwardPartBuilder :GenericBuilder
    {
        /// <summary>
        /// Target whose Awards collection receives every award built here; it comes from the caller
        /// and is changed in place.
        /// </summary>
        private readonly Cinema _cinema;
        /// <summary>
        /// XPath for the award blocks; each match becomes at most one award.
        /// </summary>
        private const string Pattern = "//section[@id='content-start']//section[@class='section']//div[@class='awards mdl']";

        public AllocineCinemaAwardPartBuilder(IWebDriver driver, string url,Cinema cinema)
            : base(driver, url)
        {
           _cinema = cinema;
        }

        public override void Build()
        {
            LoadPage();

            // HtmlAgilityPack's SelectNodes returns null, not an empty collection, when nothing
            // matches, so the null check must come before iterating.
            var awardHeaderNodes = PageResult.SelectNodes(Pattern);
            if (awardHeaderNodes == null)
            {
                Logger.Info(string.Format("ERROR xpath: pattern {0} no match", Pattern));
                return;
            }

            awardHeaderNodes.ForEach(node =>
            {
                try
                {
                    var nodeTitle = node.SelectSingleNode(".//a[contains(@class,'card-awards-link')]");

                    if (nodeTitle == null)
                    {
                        Logger.Info(string.Format(": pattern {0} no match", ".//a[contains(@class,'card-awards-link')]"));
                        // Returning inside the ForEach lambda skips only this block; the remaining
                        // blocks are still processed.
                        return;
                    }

                    var award = new AwardForFilm();
                    var awardName = nodeTitle.SelectSingleNode(".//div[contains(@class,'meta')]//div[@class='meta-title']");

                    if (awardName != null)
                    {
                        // For a cleaned title such as "Prix X (Edition 45)", the replace leaves
                        // "Prix X " as the name, keeping the space before the parenthesis, and the
                        // match below captures "45".
                        award.Name = Regex.Replace(Utility.InnerTextCleaner(awardName.InnerText), @"\(Edition .*[0-9]+\)", string.Empty);
                        var match = Regex.Match(Utility.InnerTextCleaner(awardName.InnerText), @"Edition (?<value>.*[0-9]+)").Groups["value"].Value;

                        if (!string.IsNullOrEmpty(match))
                        {
                            // If the captured text is not a plain integer, int.Parse throws; the
                            // outer catch logs it and this award is never added.
                            award.EditionNumber = int.Parse(match);
                        }
                    }

                    var rowNodes = node.SelectNodes(".//div[@class='table-award-row']");

                    // A block without rows ends here, so the award is not added to _cinema.Awards
                    // even though its name was read.
                    if (rowNodes == null)
                        return;

                    rowNodes.ForEach(trNode =>
                    {
                        try
                        {
                            // Only the exact cleaned text "Nommé" gives Nominated; any other
                            // status text counts as Gagner. A missing status div throws, and the
                            // inner catch drops just this row.
                            var awardItem = new AwardForFilmItem
                            {
                                Status = Utility.InnerTextCleaner(trNode.SelectSingleNode(".//div[@class='table-awards-status']").InnerText) == "Nommé" ? AwardType.Nominated : AwardType.Gagner
                            };

                            var actorNode = trNode.SelectSingleNode(".//div[@class='table-awards-person']");

                            if (actorNode != null)
                            {

                                // The first item always supplies the value; if no item div exists,
                                // SelectNodes yields null, the indexing throws and the row is
                                // dropped.
                                var personNode = actorNode.SelectNodes(".//div[@class='item']")[0];
                                awardItem.Value = Utility.InnerTextCleaner(personNode.InnerText);

                                var itemNodes = actorNode.SelectNodes(".//div[@class='item']");

                                // With two or more items, the second holds the film anchor; with
                                // one, the film name reuses the first item's text and only the
                                // site root is stored as the link.
                                if (itemNodes.Count > 1)
                                {
                                    var filmNode = itemNodes[1]?.SelectSingleNode(".//a");
                                    // A second item without an anchor returns before Items.Add, so
                                    // the whole row is left out.
                                    if (filmNode == null)
                                        return;

                                    awardItem.Film = new PersonBase
                                    {
                                        Link = "http://www.allocine.fr/" + filmNode.Attributes["href"].Value,
                                        FullName = Utility.InnerTextCleaner(filmNode.InnerText)
                                    };

                                }
                                else
                                {
                                    awardItem.Film = new PersonBase
                                    {
                                        Link = "http://www.allocine.fr/",
                                        FullName = Utility.InnerTextCleaner(itemNodes[0].InnerText)
                                    };

                                }
                            }

                            // Rows with no person div are still added, carrying only their status.
                            award.Items.Add(awardItem);

                        }
                        catch (Exception ex)
                        {
                            Logger.Error(string.Format("Eroor: {0}", ex.ToString()));
                        }
                    });

                    // Reached after the row loop, so the award holds every row that parsed; failed
                    // rows never stop the award being added.
                    _cinema.Awards.Add(award);

                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Error : {0}", ex.ToString()));
                }

            });
        }

    }
}
