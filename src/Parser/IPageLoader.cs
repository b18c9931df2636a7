/*
 * Declares loading a URL through a Selenium driver and returning the page as an HtmlNode.
 */
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser
{
    public interface IPageLoader
    {
        HtmlNode LoadPage(IWebDriver driver, string url);
    }
}
