/*
 * Builds a person's photo: the link node gives the photo page, which is opened through the stored
 * web driver to get the image URL. The image is then downloaded to read its size.
 */
using OpenQA.Selenium;

// ReSharper disable once CheckNamespace
namespace CineBot.Parser.Builders.EntityFactories.Photos
{
    using HtmlAgilityPack;

    public class PersonPhotoFactory : PhotoBuilder
    {
        /// <summary>
        /// Used to retreive the full picture of the photoFactory
        /// </summary>
        private readonly IWebDriver _driver;

        #region Ctor

        /// <summary>
        /// The driver is kept in this field, not in the base Driver property, which stays null.
        /// </summary>
        public PersonPhotoFactory(HtmlNode node, IWebDriver driver)
            : base(node)
        {
            _driver = driver;
        }

        #endregion Ctor

        public override void Build()
        {
            Photo.Link = "http://www.allocine.fr/" + Node.Attributes["href"].Value;

            AllocineBuilderPersonPhotoPage page = new AllocineBuilderPersonPhotoPage(_driver, Photo.Link);
            page.Build();
            Photo.Image = page.GetUrlPhoto();
            SetPhotoDimension();
        }
    }
}
