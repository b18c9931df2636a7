/*
 * Builds a photo from a series thumbnail cell, taking the link and the thumbnail src straight from
 * the markup.
 */
using HtmlAgilityPack;

// ReSharper disable once CheckNamespace
namespace CineBot.Parser.Builders.EntityFactories.Photos
{
    public class SeriesPhotoFactory : PhotoBuilder
    {
        #region Ctor

        public SeriesPhotoFactory(HtmlNode node)
            : base(node)
        { }

        #endregion Ctor

        public override void Build()
        {
            HtmlNode hrefNode = Node.Element("a");
            if (hrefNode == null)
                return;
            Photo.Link = "http://www.allocine.fr/" + hrefNode.Attributes["href"].Value;
            HtmlNode imgNode = hrefNode.Element("img");
            if (imgNode != null)
                Photo.Image = imgNode.Attributes["src"].Value;
            // This runs even without an img; a null Image makes the download fail, which
            // SetPhotoDimension logs.
            SetPhotoDimension();
        }
    }
}
