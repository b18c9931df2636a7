/*
 * Collects the people credited on a series season page into one list, reading three kinds of
 * blocks in a fixed order: director sections, then actor sections, then casting lists. A block is
 * read only when its heading matches one of the given labels. A participant builder resolved from
 * the container turns each card or table row inside it into a person. A person is added only if no
 * earlier entry has the same Link, so the first block that yields a link wins. Missing patterns
 * are logged as warnings, and an exception ends the pass with whatever has been gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.Container;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public class AllocineGlobalParticipantsBuilder : IParticipantsBuilder
    {
        private readonly IProviderLogger _logger;
        private readonly IParticipantBuilder _tableRowParticipantBuilder;
        private readonly IParticipantBuilder _cardParticipantBuilder;


        public AllocineGlobalParticipantsBuilder(IProviderLogger logger)
        {
            _logger = logger;
            // The same logger override is used for both named resolutions, so the card and
            // table-row builders get this builder's logger as their logger constructor argument.
            var options = new ParameterOverride("logger", logger);
            _tableRowParticipantBuilder = UnityContainerWebParser.GetContainer()
                .Resolve<IParticipantBuilder>(ParticipantBuilderType.TableRow.ToString(), options);

            _cardParticipantBuilder = UnityContainerWebParser.GetContainer()
                .Resolve<IParticipantBuilder>(ParticipantBuilderType.Card.ToString(), options);
        }

        /// <summary>
        /// All XPath queries run on the HtmlNode passed in. The driver is used only for the click
        /// and is handed on to the participant builders. The result is an empty list when nothing
        /// matches.
        /// </summary>
        public List<PersonBase> Build(IWebDriver driver, HtmlNode node, List<string> labels)
        {
            var personBases = new List<PersonBase>();
            try
            {
                // The 'more' trigger of the actor cast is clicked through JavaScript only when a
                // matching element comes back; a null result means no click is tried.
                var moreButtonActor = driver.FindElementIfExists(By.XPath("//*[contains(@class,'casting-actor')]//*[contains(@class,'more-trigger')]"));
                if (moreButtonActor != null)
                {
                    // A failed click is only logged as a warning, so the parsing below still runs.
                    try
                    {
                        ((IJavaScriptExecutor) driver).ExecuteScript("arguments[0].click();", moreButtonActor);
                    }
                    catch (Exception e)
                    {
                        _logger.Warning(e.ToString());
                    }
                }

                // Because the XPath starts with //, it searches the whole document that node
                // belongs to, not only the subtree under node.
                var items = node.SelectNodes("//main//section[contains(@class,'casting-director')]");
                if (items == null)
                {
                    _logger.Warning("Pattern //main//section[contains(@class,'casting-director')] cannot match current page");
                }
                else
                {
                    foreach (var section in items)
                    {
                        // When the heading is missing, the section is not filtered and its people
                        // are still read. When it is present, its cleaned and trimmed text must
                        // equal one of the labels exactly. Example: labels ["Directors"] and
                        // heading " Directors " keep the section. An empty labels list makes All
                        // true, so every section that has a heading is skipped.
                        var titlebarNode = section.SelectSingleNode(".//*[contains(@class,'titlebar')]//h2");
                        if (titlebarNode == null)
                        {
                            _logger.Warning("Pattern .//*[contains(@class,'titlebar')]//h2 cannot match current page");
                        }
                        else if (labels.All(a => a != Utility.InnerTextCleaner(titlebarNode.InnerText).Trim()))
                        {
                            continue;
                        }


                        // Cards and table rows of one section are both read into the same list,
                        // cards first.
                        var cards = section.SelectNodes(".//div[contains(@class,'card-person')]");
                        if (cards == null)
                        {
                            _logger.Warning("Pattern .//div[contains(@class,'card-person')] cannot match with current page");
                        }
                        else
                        {
                            foreach (var htmlNode in cards)
                            {
                                var person = _cardParticipantBuilder.Build(driver, htmlNode, labels);
                                // This is a linear search over the list gathered so far. Two
                                // people with equal Link values, two null links included, count as
                                // the same person, and the later one is dropped.
                                if (personBases.All(a => a.Link != person.Link))
                                {
                                    personBases.Add(person);
                                }
                            }
                        }

                        var trLines = section.SelectNodes(".//*[contains(@class, 'md-table-row')]");
                        if (trLines == null)
                        {
                            _logger.Warning("Pattern .//*[contains(@class, 'md-table-row')] cannot match with current page");
                        }
                        else
                        {
                            foreach (var line in trLines)
                            {
                                var person = _tableRowParticipantBuilder.Build(driver, line, labels);
                                if (personBases.All(a => a.Link != person.Link))
                                {
                                    personBases.Add(person);
                                }
                            }
                        }
                    }
                }


                // Actor sections are read after director sections, so a person already found there
                // under the same Link is not added again.
                var nodes = node.SelectNodes("//main//section[contains(@class,'casting-actor')]");
                if (nodes == null)
                {
                    _logger.Warning("Pattern //main//section[contains(@class,'casting-actor')] cannot match current page");
                }
                else
                {
                    foreach (var section in nodes)
                    {
                        var titlebarNode = section.SelectSingleNode(".//*[contains(@class,'titlebar')]//h2");
                        if (titlebarNode == null)
                        {
                            _logger.Warning("Pattern .//*[contains(@class,'titlebar')]//h2 cannot match current page");
                        }
                        else if (labels.All(a => a != Utility.InnerTextCleaner(titlebarNode.InnerText).Trim()))
                        {
                            continue;
                        }


                        var cards = section.SelectNodes(".//div[contains(@class,'card-person')]");
                        if (cards == null)
                        {
                            _logger.Warning("Pattern .//div[contains(@class,'card-person')] cannot match with current page");
                        }
                        else
                        {
                            foreach (var htmlNode in cards)
                            {
                                var person = _cardParticipantBuilder.Build(driver, htmlNode, labels);
                                if (personBases.All(a => a.Link != person.Link))
                                {
                                    personBases.Add(person);
                                }
                            }
                        }

                        var trLines = section.SelectNodes(".//*[contains(@class, 'md-table-row')]");
                        if (trLines == null)
                        {
                            _logger.Warning("Pattern .//*[contains(@class, 'md-table-row')] cannot match with current page");
                        }
                        else
                        {
                            foreach (var line in trLines)
                            {
                                var person = _tableRowParticipantBuilder.Build(driver, line, labels);
                                if (personBases.All(a => a.Link != person.Link))
                                {
                                    personBases.Add(person);
                                }
                            }
                        }
                    }
                }

                // With no casting list on the page, the method returns here with the people from
                // the sections above.
                var tableNodes = node.SelectNodes("//main//*[contains(@class,'casting-list')]");
                if (tableNodes == null)
                {
                    _logger.Warning("Pattern //main//*[contains(@class,'casting-list')] cannot match current page");
                    return personBases;
                }

                foreach (var htmlNode in tableNodes)
                {
                    // Unlike the sections above, rows are looked up before the heading, so a list
                    // without rows is skipped whatever its heading says.
                    var trLines = htmlNode.SelectNodes(".//*[contains(@class, 'md-table-row')]");
                    if (trLines == null)
                    {
                        _logger.Warning("Pattern .//*[contains(@class, 'md-table-row')] cannot match with current page");
                        continue;
                    }

                    var titlebarNode = htmlNode.SelectSingleNode(".//*[contains(@class,'titlebar')]//h2");
                    if (titlebarNode == null)
                    {
                        _logger.Warning("Pattern .//*[contains(@class,'titlebar')]//h2 cannot match current page");
                    }
                    else if (labels.All(a => a != Utility.InnerTextCleaner(titlebarNode.InnerText).Trim()))
                    {
                        continue;
                    }


                    foreach (var line in trLines)
                    {
                        // Casting lists are read for table rows only, so only the table-row
                        // builder is used here.
                        var person = _tableRowParticipantBuilder.Build(driver, line, labels);

                        if (personBases.All(a => a.Link != person.Link))
                        {
                            personBases.Add(person);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, whether from an XPath query or from a participant builder, is
                // logged as an error, and the people gathered before it are still returned.
                _logger.Error(e.ToString());
            }
            return personBases;
        }
    }
}
