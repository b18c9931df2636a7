/*
 * Turns one casting card into a person entry by resolving the card's profile link to a stored
 * person, adding a new person from the page when none is found. The result is a plain PersonBase
 * unless one of the requested section titles is an actor label. In that case it becomes an Actor
 * carrying the role text read from the card.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Core.Persons.Builders;
using Common.Providers.Persons;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public class CardPersonBuilder : ParticipantBuilder
    {
        public CardPersonBuilder(IProviderLogger logger) : base(logger)
        {
        }

        public override PersonBase Build(IWebDriver driver, HtmlNode node, List<string> titles)
        {
            var personLinkNode = node.SelectSingleNode(".//div[contains(@class,'meta')]//a[contains(@class,'meta-title-link')]");
            if (personLinkNode == null)
            {
                Logger.Warning("Pattern .//div[contains(@class,'meta')]//a[contains(@class,'meta-title-link')] cannot match with current page");
                return null;
            }

            var personUrlAttribute = personLinkNode.Attributes["href"];
            if (personUrlAttribute == null)
            {
                Logger.Error($"there are missing person's link in this html {personLinkNode.InnerHtml}");
                return null;
            }

            var personLink = "http://www.allocine.fr/" + personUrlAttribute.Value;
            // Known persons are looked up by link first, and only a miss triggers adding a new
            // person through the driver.
            var person = PersonsProvider.GetPersonByLink(personLink) ?? PersonAdder.AddNewPerson(driver, personLink);

            var personBase = new PersonBase()
            {
                Id = person.Id,
                Link =person.Link,

                FullName = person.FullName,
                Photo= person.Photo
            };

            // True when none of the titles is an actor label, e.g. ["Scénaristes"], so writer,
            // producer and director cards carry no role.
            if (titles.All(a => CastingLabels.Actors.All(b => b != a)))
            {
                return personBase;
            }

            var actorRoleNode = node.SelectSingleNode(".//div[contains(@class,'meta')]//*[contains(@class,'meta-sub')]");
            // The role is the second piece after splitting on ':'. For "Rôle : Jane" that is "
            // Jane". Text without a colon leaves the role empty, and any pieces after the second
            // are dropped.
            var roleNameSplited = actorRoleNode?.InnerText.InnerTextCleaner().Split(':');

            string role = string.Empty;
            if (roleNameSplited != null && roleNameSplited.Length > 1)
            {
                role = roleNameSplited[1];
            }

            var actor = new Actor(personBase) { Role = role };
            return actor;
        }
    }
}
