/*
 * Fills a Director from a cinema person card: the link and photo come from the thumbnail figure,
 * and the full name from the card's own meta block. Each missing node ends the build early, so
 * fields already set are kept and later ones stay empty. For example, a card with a photo but no
 * meta block yields a Director with Link and Photo but no FullName.
 */
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class CinemaDirectorFactory : DirectorFactory
    {
        public CinemaDirectorFactory(HtmlNode node)
            : base(node)
        {
        }

        public override void Build()
        {
            // Select the div container
            var root = Node.SelectSingleNode(".//figure[contains(@class,'thumbnail')]");
            if (root == null) return;

            // Select the Image node
            var figureImageNode = root.SelectSingleNode(".//a");
            if (figureImageNode == null) return;

            Director.Link = "http://www.allocine.fr/" + figureImageNode.Attributes["href"].Value;

            var imgNode = figureImageNode.Element("img");
            if (imgNode == null) return;

            Director.Photo = imgNode.Attributes["src"].Value;

            // The name is read from this card's own meta block.
            var textSliderNode = Node.SelectSingleNode(".//div[contains(@class,'meta')]");

            if (textSliderNode == null) return;

            var actorNameNode = textSliderNode.SelectSingleNode(".//strong[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')]");

            if (actorNameNode == null) return;

            Director.FullName = actorNameNode.InnerText.Replace("\r\n", string.Empty);
        }
    }

}
