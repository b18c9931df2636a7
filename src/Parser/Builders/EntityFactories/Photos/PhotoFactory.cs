/*
 * Base for photo builders. It holds the Photo being filled and, for subclasses that use a browser,
 * the web driver. It can also measure the photo by downloading it.
 */
using System;
using System.Drawing;
using System.Net;
using Common.SharedObject;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.EntityFactories.Photos
{
    public abstract class PhotoFactory : EntityBuilder
    {

        public IWebDriver Driver { get; protected set; }
        public Photo Photo { get; protected set; }

        protected PhotoFactory(HtmlNode node) : base(node)
        {
            Photo = new Photo();
        }

        protected PhotoFactory(HtmlNode node, IWebDriver driver):this(node)
        {
            Driver = driver;
        }

        /// <summary>
        /// Downloads the image at Photo.Image and decodes it only to read its pixel size, so Image
        /// must be set first. Any download or decode failure is logged and leaves Height and Width
        /// unchanged.
        /// </summary>
        protected void SetPhotoDimension()
        {
            try
            {
                using (var client = new WebClient())
                {
                    using (var stream = client.OpenRead(Photo.Image))
                    {
                        using (var originalBitmap = new Bitmap(stream))
                        {
                            Photo.Height = originalBitmap.Height;
                            Photo.Width = originalBitmap.Width;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }

    }
}
