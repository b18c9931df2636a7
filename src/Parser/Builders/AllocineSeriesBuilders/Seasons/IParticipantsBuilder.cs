/*
 * Declares returning a list of PersonBase from one HTML node, given a driver and a list of labels.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public interface IParticipantsBuilder
    {
        List<PersonBase> Build(IWebDriver driver, HtmlNode node, List<string> labels);
    }
}
