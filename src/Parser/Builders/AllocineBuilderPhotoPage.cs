/*
 * Base class for photo-page builders: a subclass sets Photo while it runs Build, and GetUrlPhoto
 * returns that value, or null if no image was found.
 */
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    public abstract class AllocineBuilderPhotoPage : GenericBuilder
    {
        protected string Photo;

        #region ctor

        protected AllocineBuilderPhotoPage(IWebDriver driver, string url)
            : base(driver, url)
        {

        }

        #endregion

        #region methods
        public string GetUrlPhoto()
        {
            return Photo;
        }
        #endregion
    }
}
