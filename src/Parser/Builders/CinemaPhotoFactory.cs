/*
 * Fills a Photo from a cinema photo anchor: the link comes from the anchor's href, and the image
 * URL from a separate photo page built through the web driver before the size is read.
 */
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    public class CinemaPhotoFactory : PhotoFactory
    {
        public CinemaPhotoFactory(HtmlNode node)
            : base(node)
        {
        }

        public CinemaPhotoFactory(HtmlNode node, IWebDriver driver) : base(node, driver)
        {
        }

        public override void Build()
        {
            Photo.Link = "http://www.allocine.fr/" + Node.Attributes["href"].Value;
            var imageNode = Node.SelectSingleNode(".//img");
            if (imageNode == null) return;

            var builderCinemaPhotoPage = new AllocineBuilderCinemaPhotoPage(Driver, Photo.Link);
            builderCinemaPhotoPage.Build();

            Photo.Image = builderCinemaPhotoPage.GetUrlPhoto();

            var title = Node.Attributes["title"].Value;

            Photo.Type = title.Contains("Affiche") ? Common.SharedObject.PhotoType.Image : Common.SharedObject.PhotoType.Portrait;

            // This must follow the Image assignment, since the size is read by downloading
            // Photo.Image.
            SetPhotoDimension();
        }
    }
}
