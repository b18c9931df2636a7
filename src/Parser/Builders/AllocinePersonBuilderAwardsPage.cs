/*
 * Reads a person's awards page and appends one AwardForPerson per rewards table to the person
 * passed in. Each table's heading link gives the award name and edition number, and each body row
 * becomes an AwardItem with a nominated or winner status, a label and the linked film. Tables
 * lacking a heading, a heading link or body rows are skipped entirely, and rows without a film
 * link are left out of their award.
 */
using Common.SharedObject;
using Common.SharedObject.Persons;
using CineBot.Parser.Builders;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using System;
using System.Text.RegularExpressions;
using Evrifen.Service.Utilities;

namespace CineBot.Parser.Builders
{
    public class AllocinePersonBuilderAwardsPage : GenericBuilder
    {
        /// <summary>
        /// Shared with the caller; Build changes its Awards list in place.
        /// </summary>
        private readonly Person _person;

        public AllocinePersonBuilderAwardsPage(IWebDriver driver, string url, Person person)
            : base(driver, url)
        {
            _person = person;
        }

        public override void Build()
        {
            LoadPage();

            const string select = "//main[@id='content-layout']//section//table[contains(@class,'rewards-table responsive-table')]";
            var pageNodes = PageResult.SelectNodes(select);

            if (pageNodes == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", select));
                return;
            }

            pageNodes.ForEach(node =>
            {
                var titleNode = node.SelectSingleNode(".//thead//tr//th//h2");

                if (titleNode == null)
                    return;

                var award = new AwardForPerson();

                var nameNode = titleNode.SelectSingleNode(".//a");

                if (nameNode == null)
                    return;

                //name
                var name = Utility.InnerTextCleaner(nameNode.InnerText);

                // Drops the edition suffix, e.g. "César (édition 42)" gives Name "César " with its
                // trailing space kept.
                award.Name = Regex.Replace(name, @"\(édition [0-9]+\)", string.Empty);

                // Same example: the group runs from after "édition " to the last digit, so value
                // is "42" and EditionNumber becomes 42; no match leaves the number unset.
                var edition = Regex.Match(name, @"édition (?<value>.*[0-9]+)").Groups["value"].Value;

                if (!string.IsNullOrEmpty(edition))
                    award.EditionNumber = int.Parse(edition);

                var listNodes = node.SelectNodes(".//tbody//tr");

                if (listNodes == null)
                    return;

                listNodes.ForEach(trNode =>
                {
                    // Only the exact text "Nommé" in the first cell yields Nominated; any other
                    // text counts as Winner.
                    var awardItem = new AwardItem
                    {
                        Status = Utility.InnerTextCleaner(trNode.SelectSingleNode(".//td[1]").InnerText) == "Nommé" ? AwardType.Nominated : AwardType.Winner
                    };

                    var valueNode = trNode.SelectSingleNode(".//td[2]");
                    // Keeps the text before the first colon, or the whole text if there is none.
                    awardItem.Value = Utility.InnerTextCleaner(valueNode.InnerText).Split(':')[0];

                    var filmNode = valueNode.SelectSingleNode(".//a");

                    if (filmNode == null)
                        return;

                    awardItem.Film = new FilmBase
                    {
                        Link = @"http://www.allocine.fr/" + filmNode.Attributes["href"].Value,
                        Name = Utility.InnerTextCleaner(filmNode.InnerText)
                    };

                    award.Items.Add(awardItem);
                });

                // Reached only when the table had body rows, even if every row was skipped for
                // lacking a film.
                _person.Awards.Add(award);
            });
        }
    }
}
