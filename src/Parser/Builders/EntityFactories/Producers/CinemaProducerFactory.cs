/*
 * Fills the base Producer with the link and name from one cast card; a missing link or name node
 * leaves those fields unset.
 */
using CineBot.Parser.Builders.EntityFactories.Producers;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Producers
{
    public class CinemaProducerFactory : ProducerFactory
    {
        #region CTOR

        public CinemaProducerFactory(HtmlNode node)
            : base(node)
        { }

        #endregion CTOR

        public override void Build()
        {
            //prends le lien du producteur
            HtmlNode linkNode = Node.SelectSingleNode(".//a[contains(@class,'link')]");
            if (linkNode == null) return;
            // The href gets the site prefix, as in the series builder.
            Producer.Link = "http://www.allocine.fr/" + linkNode.Attributes["href"].Value;

            HtmlNode personNode = linkNode.SelectSingleNode(".//span[contains(@itemprop,'name')]");
            if (personNode == null) return;
            // Trim only affects the ends, and line breaks inside the name are then removed without
            // touching the spaces around them.
            Producer.FullName = personNode.InnerText.Trim().Replace("\r\n", string.Empty);
        }
    }
}
