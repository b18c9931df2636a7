/*
 * Base class for builders that walk paged Allocine lists. The constructor sets the first-page URL
 * from the site root, the given path and page=1. Build only loads that page. SetMaxIndexPages
 * reads the last pagination link to learn how many pages exist, so a subclass loads a page and
 * then calls it before looping over the pages.
 */
namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    using System.Linq;

    using Evrifen.Service.Utilities;

    using HtmlAgilityPack;

    using OpenQA.Selenium;

    public abstract class AllocineBuilderPages : GenericBuilder
    {
        #region Fields

        protected readonly string RadicalPath;

        /// <summary>
        /// This stays 1 when no pagination links are found, so only one page is read.
        /// </summary>
        protected int MaxIndexPages = 1;

        #endregion

        #region Constructors and Destructors

        protected AllocineBuilderPages(IWebDriver driver, string url, string radicalPath)
            : base(driver, url)
        {
            this.RadicalPath = radicalPath;
            this.Url = $"{ParsingConsts.AllocineUrl}{this.RadicalPath}?page=1";
        }

        #endregion

        #region Public Methods and Operators

        public override void Build()
        {
            this.LoadPage();
        }

        #endregion

        #region Methods

        protected virtual void SetMaxIndexPages()
        {
            HtmlNodeCollection maxIndexResultCollection =
                this.PageResult.SelectNodes("//main[@id='content-layout']//nav[@class='pagination cf']//div[contains(@class,'pagination-item-holder')]//a");
            if (maxIndexResultCollection != null)
            {
                // The last link's text holds the highest page number, so links 1, 2, 3 give 3.
                // Text that is not a number makes int.Parse throw.
                this.MaxIndexPages = int.Parse(Utility.InnerTextCleaner(maxIndexResultCollection.Last().InnerText));
            }
        }

        #endregion
    }
}
