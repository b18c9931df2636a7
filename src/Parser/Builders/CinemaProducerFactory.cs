/*
 * Fills a Producer from a cinema card: the href of the first anchor with a 'link' class is stored
 * as is, without the site prefix other factories add, and the name comes from its itemprop name
 * span.
 */
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class CinemaProducerFactory : ProducerFactory
    {
        public CinemaProducerFactory(HtmlNode node)
            : base(node)
        {
        }

        public override void Build()
        {
            var figureLinkNode = Node.SelectSingleNode(".//a[contains(@class,'link')]");
            if (figureLinkNode == null) return;

            Producer.Link = figureLinkNode.Attributes["href"].Value;

            var knownForNode = figureLinkNode.SelectSingleNode(".//span[contains(@itemprop,'name')]");
            if (knownForNode == null) return;

            Producer.FullName = knownForNode.InnerText.Trim().Replace("\r\n", string.Empty);
        }
    }
}
