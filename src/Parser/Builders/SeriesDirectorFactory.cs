/*
 * Fills a Director from a series crew table row, reading link and name from the anchor in its
 * third cell.
 */
using System.Linq;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class SeriesDirectorFactory : DirectorFactory
    {
        public SeriesDirectorFactory(HtmlNode node)
            : base(node)
        {
        }

        public override void Build()
        {
            // ElementAt throws when the row has fewer than three cells.
            var link = Node.Elements("td").ElementAt(2).Element("a");
            if (link == null) return;

            var href = "http://www.allocine.fr/" + link.Attributes["href"].Value;

            // The site prefix keeps href non-empty, so only a 'javascript:void' link is rejected
            // here.
            if (!IsValidatedUrl(href)) return;

            Director.Link = href;

            // "Jean Dupont" gives first "Jean", last "Dupont"; a single word leaves the last name
            // empty.
            var values = link.InnerText.Trim().Replace("\r\n", string.Empty).Split(' ');

            Director.FirstName = values[0];
            Director.LastName = values.Length > 1 ? values[1] : string.Empty;
        }
    }
}
