/*
 * Builds a photo from a gallery link node. It reads the link, opens the photo page through Driver
 * to get the full image URL, classes the photo as poster or backdrop from its title, then measures
 * it.
 */
using CineBot.Parser.Builders.EntityFactories;
using HtmlAgilityPack;
using OpenQA.Selenium;
using System;

namespace CineBot.Parser.Builders.EntityFactories.Photos
{
    public class CinemaPhotoBuilder : PhotoBuilder
    {
        public CinemaPhotoBuilder(HtmlNode node)
            : base(node)
        {
        }

        /// <summary>
        /// Only this constructor sets Driver, which Build passes to the photo page.
        /// </summary>
        public CinemaPhotoBuilder(HtmlNode node, IWebDriver driver)
            : base(node, driver)
        {
        }

        public override void Build()
        {
            Photo.Link = "http://www.allocine.fr/" + Node.Attributes["href"].Value;

            var imgNode = Node.SelectSingleNode(".//img");
            // Without an img, the photo keeps only its link.
            if (imgNode == null)
                return;

            //check html element corresponded
            AllocineBuilderCinemaPhotoPage page = new AllocineBuilderCinemaPhotoPage(Driver, Photo.Link);
            page.Build();

            Photo.Image = page.GetUrlPhoto();

            string title = Node.Attributes["title"].Value;
            Photo.Type = title.Contains("Affiche") ? Common.SharedObject.PhotoType.Poster : Common.SharedObject.PhotoType.Backdrop;
            SetPhotoDimension();
        }
    }
}
