/*
 * Fills a Photo from a person photo anchor: the href gives the link, a photo page loaded through
 * the driver gives the image URL, and the image size is read last.
 */
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    public class PersonPhotoFactory : PhotoFactory
    {
        private readonly IWebDriver _driver;

        public PersonPhotoFactory(HtmlNode node, IWebDriver driver)
            : base(node)
        {
            _driver = driver;
        }

        public override void Build()
        {
            Photo.Link = "http://www.allocine.fr/" + Node.Attributes["href"].Value;

            var builderPersonPhotoPage = new AllocineBuilderPersonPhotoPage(_driver, Photo.Link);
            builderPersonPhotoPage.Build();

            Photo.Image = builderPersonPhotoPage.GetUrlPhoto();

            SetPhotoDimension();
        }
    }
}
