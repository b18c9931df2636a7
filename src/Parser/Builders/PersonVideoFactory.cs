/*
 * Fills a Video from a person video card: link and image come from the thumbnail anchor, the
 * duration from its count badge, and the title from the meta block. A missing node ends the build
 * early, and parse failures are not caught.
 */
using Evrifen.Service.Utilities;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class PersonVideoFactory : VideoFactory
    {
        public PersonVideoFactory(HtmlNode node)
            : base(node)
        {
        }

        public override void Build()
        {
            var linkNode = Node.SelectSingleNode(".//figure//a[contains(@class,'thumbnail-container')]");
            if (linkNode == null) return;

            Video.Link
                = "http://www.allocine.fr/" + linkNode.Attributes["href"].Value;

            var figureImageNode = linkNode.Element("img");
            if (figureImageNode == null) return;

            Video.Image = figureImageNode.Attributes["src"].Value;

            var counterVideoNode = linkNode.SelectSingleNode(".//span[@class='thumbnail-count']");

            if (counterVideoNode == null) return;

            // The badge reads minutes and seconds: '3:45' splits into 3 and 45, giving a duration
            // of 3 minutes 45 seconds.
            var durationVideo
                = Utility.InnerTextCleaner(counterVideoNode.InnerText).Split(':');

            var minutes = int.Parse(durationVideo[0]);
            var secondes = int.Parse(durationVideo[1]);

            Video.Time = new System.TimeSpan(0, minutes, secondes);

            var controlNode = Node.SelectSingleNode(".//div[contains(@class,'meta-title')]//a");
            if (controlNode == null) return;

            Video.Title = Utility.InnerTextCleaner(controlNode.InnerText);
        }
    }
}
