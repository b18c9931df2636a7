/*
 * Reads one cast or crew row into a person reference. The role text comes from span.item and the
 * person link from a.item. The stored person is looked up by absolute link, and if it is not found
 * it is added through PersonAdder using the driver. The result is a PersonBase, wrapped as an
 * Actor carrying the role when any title is one of CastingLabels.Actors. A missing span, link or
 * href ends the build with a logged message and a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public class TableRowPersonBuilder : ParticipantBuilder
    {
        /// <summary>
        /// Base joined to the relative person href, so the link matches what the persons provider
        /// stores.
        /// </summary>
        private const string AllocinePrefixUrl = "http://www.allocine.fr/";

        #region Constructor

        public TableRowPersonBuilder(IProviderLogger logger)
            : base(logger)
        {
        }

        #endregion

        #region Methods

        public override PersonBase Build(IWebDriver driver, HtmlNode node, List<string> titles)
        {
            var roleNode = node.SelectSingleNode(".//span[contains(@class,'item')]");
            if (roleNode == null)
            {
                Logger.Warning(String.Format("Pattern {0} cannot match with current page", ".//span[contains(@class,'item')]"));
                return null;
            }

            string role = roleNode.InnerText.InnerTextCleaner().Trim();

            var personNode = node.SelectSingleNode(".//a[contains(@class,'item')]");
            if (personNode == null)
            {
                Logger.Warning(String.Format("Pattern {0} cannot match with current page", ".//a[contains(@class,'item')]"));
                return null;
            }
            var personUrlAttribute = personNode.Attributes["href"];
            if (personUrlAttribute == null)
            {
                Logger.Error(String.Format("there is missing person's link in this html {0}", personNode.InnerHtml));
                return null;
            }

            string personUrl = AllocinePrefixUrl + personUrlAttribute.Value;

            // An unknown link is added through PersonAdder, so this call can load the person's
            // page with the driver.
            Person person = PersonsProvider.GetPersonByLink(personUrl) ??
                                                            PersonAdder.AddNewPerson(driver, personUrl);

            // Only the identifying fields are copied into the returned PersonBase.
            var personBase = new PersonBase
            {
                Id = person.Id,
                Link = person.Link,
                FullName = person.FullName,
                Photo = person.Photo
            };

            // The role is kept only for actors. For other titles it is read but dropped from the
            // result.
            if (titles.Any(a => CastingLabels.Actors.Any(b => b == a)))
                return new Actor(personBase) {Role = role};

            return personBase;
        }

        #endregion
    }
}
