/*
 * Declares returning a list of PersonBase built from an HTML node, given a driver, a URL and a
 * label.
 */
using System.Collections.Generic;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IPersonsEpisodeBuilder
    {
        List<PersonBase> Build(IWebDriver driver, HtmlNode node, string url, string label);
    }
}
