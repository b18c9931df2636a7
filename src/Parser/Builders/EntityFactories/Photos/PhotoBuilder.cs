using System;
using System.IO;
using System.Net;
// ReSharper disable once RedundantUsingDirective
using System.Drawing;
using CineBot.Parser.Builders.EntityFactories;
using Common.SharedObject;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.EntityFactories.Photos
{
    /// <summary>
    /// On vient construire une instance de la classe photo avec les champs en paramettre 
    /// </summary>
    public abstract class PhotoBuilder : EntityBuilder
    {
        /// <summary>
        /// Only set by the constructor that takes a driver; otherwise it is null.
        /// </summary>
        public IWebDriver Driver { get; protected set; }

        public PhotoWithPersons Photo { get; protected set; }

        #region Ctor

        protected PhotoBuilder(HtmlNode node)
            : base(node)
        {
            Photo = new PhotoWithPersons();
        }

        /// <summary>
        /// Chains to the node-only constructor so the Photo is created before the driver is stored.
        /// </summary>
        protected PhotoBuilder(HtmlNode node, IWebDriver driver)
            : this(node)
        {
            Driver = driver;
        }

        #endregion Ctor

        /// <summary>
        /// Mets a jour les dimensions de la photo
        /// </summary>
        protected void SetPhotoDimension()
        {
            try
            {
                // Each call opens a new connection and decodes the whole image only to read its
                // dimensions.
                using (WebClient webClient = new WebClient())
                {
                    using (Stream picture = webClient.OpenRead(Photo.Image))
                    {
                        //dimensions de la photo en pixel
                        using (Bitmap bm = new Bitmap(picture))
                        {
                            //la hauteur de l'bitmap
                            Photo.Height = bm.Height;
                            //largeur de l'bitmap
                            Photo.Width = bm.Width;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }
        }
    }
}
