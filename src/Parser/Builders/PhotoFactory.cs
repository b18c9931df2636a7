/*
 * Base for photo factories: it holds the Photo being filled, an optional web driver for factories
 * that load extra pages, and the shared step that reads the image size.
 */
using Common.SharedObject;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    public abstract class PhotoFactory : EntityFactory
    {
        public IWebDriver Driver { get; protected set; }
        public Photo Photo { get; protected set; }

        protected PhotoFactory(HtmlNode node)
            : base(node)
        {
            Photo = new Photo();
        }

        protected PhotoFactory(HtmlNode node, IWebDriver driver)
            : this(node)
        {
            Driver = driver;
        }

        /// <summary>
        /// Downloads Photo.Image and decodes it as a bitmap to read its size. Any failure is logged
        /// and leaves Height and Width unchanged, so call this after Image is set.
        /// </summary>
        protected void SetPhotoDimension()
        {
            try
            {
                using (var wc = new System.Net.WebClient())
                {
                    using (var imgStream = wc.OpenRead(Photo.Image))
                    {
                        using (var myBitmap = new System.Drawing.Bitmap(imgStream))
                        {
                            Photo.Height = myBitmap.Height;
                            Photo.Width = myBitmap.Width;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }
    }
}
