/*
 * Stateless page loader: it navigates the driver to a url, applies the same row-closing regex as
 * GenericBuilder, and returns the parsed document node. It does not wait for the page or retry.
 */
using System;
using System.Text.RegularExpressions;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser
{
    public class PageLoader : IPageLoader
    {
        public HtmlNode LoadPage(IWebDriver driver, string url)
        {
            // Navigation errors are ignored, so the returned tree is whatever page the driver
            // currently shows.
            Utility.IgnoreException(() => driver.Navigate().GoToUrl(url));

            return GetPageResult(driver);
        }

        private static HtmlNode GetPageResult(IWebDriver driver)
        {
            var htmlDoc = new HtmlDocument();

            var html = Regex.Replace(driver.PageSource,
                                      "<tr[^>]*>(?:(?!</?tr>|</tbody>|</table>).)*?(?=<tr[^>]*>|</tbody>|</table>)", "$&</tr>",
                                      RegexOptions.Singleline | RegexOptions.IgnoreCase);

            htmlDoc.LoadHtml(html);

            if (htmlDoc.DocumentNode == null)
                return null;

            htmlDoc.DocumentNode.SelectSingleNode("//body");
            return htmlDoc.DocumentNode;
        }

        private static void WaitAllThingsLoaded(IWebDriver driver)
        {
        }
    }
}
