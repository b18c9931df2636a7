using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace Common.PageParsers
{
    /// <summary>
    /// Parses a page source as the page loaders do, closing the table rows left open.
    /// </summary>
    public class PageResultProvider : IPageResultProvider
    {
        public HtmlNode GetPage(string pageSource)
        {
            if (string.IsNullOrEmpty(pageSource))
                return null;

            var htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(Regex.Replace(pageSource,
                "<tr[^>]*>(?:(?!</?tr>|</tbody>|</table>).)*?(?=<tr[^>]*>|</tbody>|</table>)", "$&</tr>",
                RegexOptions.Singleline | RegexOptions.IgnoreCase));
            return htmlDoc.DocumentNode;
        }
    }
}
