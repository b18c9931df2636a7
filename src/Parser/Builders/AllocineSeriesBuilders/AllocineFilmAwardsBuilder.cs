/*
 * Reads the awards section of a film page into a list of awards, each holding its rows of
 * nominations or wins and the people linked to each row. One page load gives the award blocks.
 * Each block's header link yields an award name and an edition number. Each row yields a status, a
 * value text, and persons looked up by their full profile link through the persons provider and
 * then converted by the person-base factory. Failures are contained per block and per row by
 * try/catch, so a broken block or row is logged and dropped while the others are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Common.SharedObject;
using Common.SharedObject.Award;
using Common.Containers;
using Common.SharedObject.PersonBases;
using Common.Providers.Persons;
using CineBot.Container;
using CineBot.Parser.Builders;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineFilmAwardsBuilder : IFilmAwardsBuilder
    {
        private readonly IPageLoader _pageLoader;

        private readonly IPersonBaseFactory _personBaseFactory;
        private readonly IPersonsProvider _personsProvider;
        private readonly IProviderLogger _logger;

        public AllocineFilmAwardsBuilder()
        {
            var container = UnityContainerCommon.GetContainer();
            _personBaseFactory = container.Resolve<IPersonBaseFactory>();
            _personsProvider = container.Resolve<IPersonsProvider>();
            _pageLoader = UnityContainerWebParser.GetContainer().Resolve<IPageLoader>();
        }

        public AllocineFilmAwardsBuilder(IProviderLogger logger):this()
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns null when the page has no award block at all; otherwise it returns a list, which
        /// may be empty.
        /// </summary>
        public List<AwardForFilm> BuildAwards(IWebDriver driver, string link)
        {
            var result = new List<AwardForFilm>();

            var page = _pageLoader.LoadPage(driver, link);

            var awardsNodes =
                page.SelectNodes("//main//section[@class='section']//div[contains(@class,'awards')]");

            if (awardsNodes == null)
            {
                _logger.Info("ERROR xpath: pattern //main//section[@class='section']//div[contains(@class,'awards')] no match");
                return null;
            }

            awardsNodes.ForEach(node =>
            {
                try
                {
                    var tableAwardNode = node.SelectSingleNode(".//a[contains(@class,'card-awards-link')]");

                    if (tableAwardNode == null)
                    {
                        _logger.Info(": pattern .//a[contains(@class,'card-awards-link')] no match");
                        return;
                    }

                    // The name is the cleaned header text with the parenthesised edition removed,
                    // so "Festival X (Edition 12)" becomes "Festival X " with its trailing space
                    // kept.
                    var award = new AwardForFilm
                    {
                     Name = Regex.Replace(Utility.InnerTextCleaner(tableAwardNode.InnerText),@"\(Edition .*[0-9]+\)",""),
                    };

                    // For the same header the group holds "12" and the edition becomes 12, while a
                    // header without "Edition " leaves the number unset. If the captured text is
                    // not a whole number, int.Parse throws, the outer catch logs it and this award
                    // is dropped.
                    var edition = Regex.Match(
                        Utility.InnerTextCleaner(tableAwardNode.InnerText), @"Edition (?<value>.*[0-9]+)").Groups["value"].Value;
                   
                    if (!string.IsNullOrEmpty(edition))
                    {
                        award.EditionNumber = int.Parse(edition);
                    }

                    // A block with no rows returns here, before the award is added to the result.
                    var trNodes =
                        node.SelectNodes(".//div[@class='table-award-row']");
                    if (trNodes == null)
                    {
                        return;
                    }

                    trNodes.ForEach(trNode =>
                    {
                        try
                        {
                            // Only the exact text "Nommé" counts as a nomination, and any other
                            // status text is treated as a win. A row without a status node throws
                            // here and is dropped by the inner catch.
                            var awardItem = new AwardForFilmItem
                            {
                                Status =
                                    Utility.InnerTextCleaner(
                                        trNode.SelectSingleNode(".//div[@class='table-awards-status']").InnerText) ==
                                    "Nommé"
                                        ? AwardType.Nomination
                                        : AwardType.Win,
                            };

                            // The first item cell of the entity column holds the row's value; when
                            // that cell is missing, the row is still kept, with no value.
                            var xpathValue =
                                ".//div[contains(@class,'table-awards-entity')]//div[contains(@class,'item')][1]";
                            var valueNode = trNode.SelectSingleNode(xpathValue);

                            if (valueNode == null)
                            {
                                _logger.Error($"Impossible to match page with pattern {xpathValue}");
                            }
                            else
                            {
                                awardItem.Value = Utility.InnerTextCleaner(valueNode.InnerText);
                            }

                            // The second item cell holds the people, and each anchor's href is
                            // made absolute with the site URL before it is looked up.
                            var xpathPersons =
                                ".//div[contains(@class,'table-awards-entity')]//div[contains(@class,'item')][2]//a";
                            var personNodes = trNode.SelectNodes(xpathPersons);

                            if (personNodes == null)
                            {
                                _logger.Info($"Impossible to match page with pattern {xpathPersons}");
                            }
                            else
                            {
                                if (awardItem.Persons == null)
                                {
                                    awardItem.Persons = new List<PersonBase>();
                                }

                                foreach (var personNode in personNodes)
                                {
                                    var linkPerson = personNode.Attributes?["href"]?.Value;
                                    if (!Utility.IsNullOrEmpty(linkPerson))
                                    {
                                        var fullLink = $"{ParsingConsts.AllocineUrl}{ linkPerson }";
                                        var person = _personsProvider.GetPersonByLink(fullLink);
                                        // A person is added only when the provider returns one for
                                        // the link and no person already in this row has a Link
                                        // equal to that full link, so a name repeated within one
                                        // row is kept once.
                                        if(person != null && awardItem.Persons.All(a=>a.Link != fullLink))
                                        {
                                            awardItem.Persons.Add(_personBaseFactory.Create(person));
                                        }
                                    }
                                }
                            }


                            // The row is added only after all its parts are read, so a row that
                            // throws part-way never reaches the award.
                            award.Items.Add(awardItem);
                        }
                        catch (Exception e)
                        {
                            _logger.Error($"Error: {e.ToString()}");
                        }
                    });

                    result.Add(award);
                }
                catch (Exception e)
                {
                    _logger.Error($"Error : {e.ToString()}");
                }
            });
            return result;
        }
    }
}
