/*
 * Lists two participant layouts, table row and card, and declares building a PersonBase from a
 * node, a driver and a list of titles.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public enum ParticipantBuilderType
    {
        TableRow,
        Card
    }

    public interface IParticipantBuilder
    {
        PersonBase Build(IWebDriver driver, HtmlNode node, List<string> titles);
    }
}
