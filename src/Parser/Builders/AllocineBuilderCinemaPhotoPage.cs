/*
 * Loads a cinema's photo page and stores the src of the first gallery image in the content-start
 * section in the inherited Photo field, which callers read through GetUrlPhoto.
 */
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    public class AllocineBuilderCinemaPhotoPage : AllocineBuilderPersonPhotoPage
    {
        public AllocineBuilderCinemaPhotoPage(IWebDriver driver, string url) : base(driver, url)
        {
        }

        /// <summary>
        /// Replaces the person-page Build entirely, so the person page's picture/source selector is
        /// not used for cinemas.
        /// </summary>
        public override void Build()
        {
            LoadPage();

            var tagImageAcrivated = PageResult.SelectSingleNode("//section[@id='content-start']//img[contains(@class,'gallery-media photo')]");

            // On a miss the lookup is only logged, and Photo keeps its previous value, which is
            // null on a fresh builder.
            if (tagImageAcrivated == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", "//section[@id='content-start']//img[contains(@class,'gallery-media photo')]"));

                return;
            }

            Photo = tagImageAcrivated.Attributes["src"].Value;
        }
    }
}
