/*
 * Loads a person's page and stores the srcset of the first source element inside the figure
 * picture of the first content-layout section in Photo. Misses, a missing attribute and exceptions
 * thrown during the lookup are logged or ignored, and in each case Photo keeps its value.
 */
using OpenQA.Selenium;
using System;

namespace CineBot.Parser.Builders
{
    public class AllocineBuilderPersonPhotoPage : AllocineBuilderPhotoPage
    {
        #region ctor

        public AllocineBuilderPersonPhotoPage(IWebDriver driver, string url) : base(driver, url)
        {
        }

        #endregion

        #region Implementation of IBuilder
        public override void Build()
        {
            LoadPage();

            // The try starts after LoadPage, so navigation and wait errors still reach the caller.
            try
            {
                var tagImageAcrivated = PageResult.SelectSingleNode("//main[@id='content-layout']//section[1]//figure//picture//source[1]");

                if (tagImageAcrivated == null)
                {
                    Logger.Info(string.Format("pattern {0} doesn't match", "//main[@id='content-layout']//section[1]//figure//picture//source[1]"));

                    return;
                }

                // A srcset can hold several comma-separated "url descriptor" candidates, and the
                // whole string is stored unsplit.
                var photo = tagImageAcrivated.Attributes["srcset"];

                if (photo == null) return;

                Photo = photo.Value;
            }
                
            catch (Exception e)
            {
                Logger.Error(string.Format("Error : {0}", e));
            }
        }
        #endregion
    }
}
