/*
 * Fills a Producer from a series crew table row, taking link and name from the anchor in the
 * person's cell.
 */
using System.Linq;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class SeriesProducerFactory : ProducerFactory
    {
        public SeriesProducerFactory(HtmlNode node)
            : base(node)
        {
        }

        public override void Build()
        {
            // The person is in the third cell, or in the fourth when the third has no child nodes.
            var personNode = Node.Elements("td").ElementAt(2);

            if (!personNode.HasChildNodes)
                personNode = Node.Elements("td").ElementAt(3);


            var link = personNode.Element("a");

            if (link == null) return;

            var href = "http://www.allocine.fr/" + link.Attributes["href"].Value;

            // With the prefix added, only 'javascript:void' links fail this check.
            if (!IsValidatedUrl(href)) return;

            Producer.Link = href;

            // A single-word name leaves the last name empty.
            var values = link.InnerText.Trim().Replace("\r\n", string.Empty).Split(' ');

            Producer.FirstName = values[0];
            Producer.LastName = values.Length > 1 ? values[1] : string.Empty;
        }
    }
}
