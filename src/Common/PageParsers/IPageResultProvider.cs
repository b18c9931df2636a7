/*
 * Contract for turning page source text into a parsed HTML root.
 */
using HtmlAgilityPack;

namespace Common.PageParsers
{
    public interface IPageResultProvider
    {
        HtmlNode GetPage(string pageSource);
    }
}
