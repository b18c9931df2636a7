/*
 * Fills a Creator from a card whose anchor holds the photo and whose paragraph anchor holds the
 * name. A missing node ends the build, and what was set before it is kept.
 */
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class CreatorFactory : EntityFactory
    {
        private readonly Creator _creator;

        public CreatorFactory(HtmlNode node)
            : base(node)
        {
            _creator = new Creator();
        }

        public Creator Creator
        {
            get { return _creator; }
        }

        public override void Build()
        {
            // A card without a link or image is skipped.
            var imageNode = Node.Element("a")?.Element("img");
            if (imageNode == null)
                return;
            _creator.Photo = imageNode.Attributes["src"].Value;

            var paragraphNode = Node.Element("p");
            if (paragraphNode == null) return;

            var perfomerNode = paragraphNode.Element("a");
            if (perfomerNode == null) return;

            // The name sits in a span when one is present, otherwise directly in the anchor.
            var controlNode = perfomerNode.Element("span");

            if (controlNode == null) controlNode = perfomerNode;

            // A single-word name leaves the last name empty.
            var values = controlNode.InnerText.Trim().Replace("\r\n", string.Empty).Split(' ');
            // Only the first two words are kept: 'A B C' gives first name 'A' and last name 'B'.
            _creator.FirstName = values[0];
            _creator.LastName = values.Length > 1 ? values[1] : string.Empty;
        }
    }
}
