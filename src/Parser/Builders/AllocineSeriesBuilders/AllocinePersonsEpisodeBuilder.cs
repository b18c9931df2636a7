/*
 * Builds the list of people credited under one job label in an Allocine episode header. Each
 * credit row whose job text equals the label contributes its person links. Each link is looked up
 * in the persons store, or added through the person adder if the store has no match. The result
 * holds one PersonBase per distinct link, carrying that person's id, link, photo and full name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.Container;
using Common.Containers;
using Common.Providers.Persons;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocinePersonsEpisodeBuilder: IPersonsEpisodeBuilder
    {
        private readonly IProviderLogger _logger;
        private readonly IPersonsProvider _personsProvider;
        private readonly IPersonAdder _personAdder;

        public AllocinePersonsEpisodeBuilder(IProviderLogger logger)
        {
            _logger = logger;
            // Persons are looked up in the common container, while the person adder comes from the
            // web-parser container under its Allocine registration name.
            _personsProvider = UnityContainerCommon.GetContainer().Resolve<IPersonsProvider>();
            ParameterOverride loggerParam = new ParameterOverride("logger", logger);
            _personAdder = UnityContainerWebParser.GetContainer().Resolve<IPersonAdder>(PersonAdderType.Allocine.ToString(), loggerParam);
        }
        /// <summary>
        /// Returns null when the page has no episode header, but an empty list when the header
        /// exists and has no credit items, so callers can tell a layout mismatch from an episode
        /// with no credits.
        /// </summary>
        public List<PersonBase> Build(IWebDriver driver, HtmlNode node, string url, string label)
        {
            HtmlNode headerEpisodeNode = node.SelectSingleNode("//main//*[contains(@class,'header-episode')]");
            if (headerEpisodeNode == null)
            {
                _logger.Error($"Pattern //main//*[contains(@class,'header-episode')] does longer match with this page {url}");
                return null;
            }
            List<PersonBase> persons = new List<PersonBase>();
            HtmlNodeCollection itemNodes = headerEpisodeNode.SelectNodes(".//*[contains(@class,'episode-item')]");
            if (itemNodes == null)
                return persons;

            itemNodes.ForEach(itemNode =>
                              {
                                  HtmlNode jobNode = itemNode.SelectSingleNode(".//*[contains(@class,'job')]");
                                  if (jobNode == null)
                                  {
                                      _logger.Error($"Pattern .//*[contains(@class,'job')] does longer match with this page {url}");
                                      return;
                                  }
                                  // The job text is cleaned, colons are removed and the result is
                                  // trimmed before the exact comparison with label, so a job cell
                                  // reading "Job :" matches the label "Job"; items with any other
                                  // job return without adding anyone.
                                  string repName = jobNode.InnerText.InnerTextCleaner().Replace(":", string.Empty).Trim();
                                  if (repName != label)
                                      return;
                                  itemNode?.Elements("a").ForEach(element =>
                                                                  {
                                                                      HtmlAttribute attr = element.Attributes["href"];
                                                                      if (attr == null)
                                                                      {
                                                                          _logger.Error($"there are missing person's link in this html {jobNode.InnerHtml}");
                                                                          return;
                                                                      }
                                                                      string link = "http://www.allocine.fr/" + attr.Value;
                                                                      // A person already known by this link is reused;
                                                                      // otherwise the adder creates the person using the
                                                                      // live driver, so a first-time link can trigger
                                                                      // extra page loads.
                                                                      var fullPerson = _personsProvider.GetPersonByLink(link) ?? _personAdder.AddNewPerson(driver, link);
                                                                      // Deduplication is by Link: if the same person
                                                                      // appears twice for this label, the existing entry
                                                                      // is refreshed with the same fields and the All
                                                                      // check below keeps it from being added a second
                                                                      // time.
                                                                      PersonBase person = persons.FirstOrDefault(a => a.Link == fullPerson.Link) ?? new PersonBase();
                                                                      person.Id = fullPerson.Id;
                                                                      person.Link = fullPerson.Link;
                                                                      person.Photo = fullPerson.Photo;
                                                                      person.FullName = fullPerson.FullName;
                                                                      if (persons.All(a => a.Link != fullPerson.Link))
                                                                          persons.Add(person);
                                                                  });   
                              });
            return persons;
        }
    }
}
