/*
 * Template for a film home page: Build loads the page, then runs six abstract setters in a fixed
 * order (name, category, nationality, press note, spectator note, synopsis), logging before each
 * one. Subclasses write their results into the Film passed in.
 */
using Common.SharedObject;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
   public abstract class AllocineFilmBuilderHomePage : GenericBuilder
    {
        /// <summary>
        /// Readonly fixes only the reference; the setters change the Film object's contents in
        /// place.
        /// </summary>
        public readonly Film Film;

        protected AllocineFilmBuilderHomePage(IWebDriver driver, string url, Film film)
            : base(driver, url)
        {
            Film = film;
        }

        public override void Build()
        {
            LoadPage();

            Logger.Info("\n Set Name");

            SetName();

            Logger.Info("\n Set Category");

            SetCategory();

            Logger.Info("\n Set Nationality");

            SetNationality();

           Logger.Info("\n Set Press Note");

            SetPressNote();

            Logger.Info("\n Set Specatator Note");

            SetSpectatorNote();

            Logger.Info("\n Set Synopsis");

           SetSynopsis();
        }

        protected abstract void SetName();

        protected abstract void SetPressNote();

        protected abstract void SetSpectatorNote();

        protected abstract void SetSynopsis();

        protected abstract void SetCategory();

        protected abstract void SetNationality();
    }
}
