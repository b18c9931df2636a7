/*
 * Fills a Photo from a series card's anchor: its href gives the link, and its img, when present,
 * gives the image.
 */
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class SeriesPhotoFactory : PhotoFactory
    {
        public SeriesPhotoFactory(HtmlNode node)
            : base(node)
        {
        }

        public override void Build()
        {
            var linkNode = Node.Element("a");
            if (linkNode == null) return;

            Photo.Link = "http://www.allocine.fr/" + linkNode.Attributes["href"].Value;

            var imageNode = linkNode.Element("img");
            if (imageNode != null) Photo.Image = imageNode.Attributes["src"].Value;

            // This runs even when no img was found, so the size is read from whatever Image holds.
            SetPhotoDimension();
        }
    }
}
