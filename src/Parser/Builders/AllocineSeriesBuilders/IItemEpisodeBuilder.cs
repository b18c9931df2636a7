/*
 * Declares building an episode from one HTML node, with a driver and a URL also passed in.
 */
using Common.SharedObject.ESeries;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IItemEpisodeBuilder
    {
        void Build(IWebDriver driver, HtmlNode node, Episode episode, string url);
    }
}
