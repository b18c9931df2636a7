/*
 * Walks every page of a Cinema's spectator reviews and merges their commentators into one set. The
 * constructor replaces the base first-page URL with the URL it is given. Build loads that page,
 * reads the page count from the pagination, and then runs an AllocineCriticsPageBuilder on each
 * page with the shared driver. Each page's commentators are merged with UnionWith. A page that
 * throws is logged and skipped, so the remaining pages are still read.
 */
namespace CineBot.Parser.Builders.AllocineCriticsBuilders
{
    using System;
    using System.Collections.Generic;

    using CineBot.Parser.Builders.AllocineCineBuilders;

    using Common.SharedObject.Cinemas;
    using Common.SharedObject.PersonBases;

    using OpenQA.Selenium;

    public class AllocineSpectatorCriticsPagesBuilder : AllocineBuilderPages
    {
        #region Fields

        private readonly Cinema _cinema;

        #endregion

        #region Constructors and Destructors

        public AllocineSpectatorCriticsPagesBuilder(
            IWebDriver driver,
            string url,
            string radicalPath,
            Cinema cinema)
            : base(driver, url, radicalPath)
        {
            // This overrides the URL the base constructor built from the path, so Build loads the
            // address it was given.
            this.Url = url;
            this._cinema = cinema;
            this.Commentators = new HashSet<Commentator>();
        }

        #endregion

        #region Public Properties

        public HashSet<Commentator> Commentators { get; private set; }

        #endregion

        #region Public Methods and Operators

        public override void Build()
        {
            this.LoadPage();
            this.SetMaxIndexPages();

            // Index runs from 1 to MaxIndexPages; e.g. 3 pages requests page=1, 2, 3.
            for (var i = 1; i <= this.MaxIndexPages; i++)
            {
                try
                {
                    var oldLinkPrefix = $"{ParsingConsts.AllocineUrl}/film/fichefilm_gen_cfilm=";
                    var filmId = this.Url.Replace(oldLinkPrefix, string.Empty).Replace(".html", string.Empty);
                    // A URL in the old fichefilm_gen_cfilm form is rebuilt from its id and
                    // RadicalPath. Any other URL just gets the page query added, so page 2 appends
                    // '/?page=2'.
                    var newUrl = this.Url.Contains(oldLinkPrefix)
                                     ? $"{ParsingConsts.AllocineUrl}/film/fichefilm-{filmId}/{this.RadicalPath}?page={i}"
                                     : $"{this.Url}/?page={i}";

                    var pageBuilder = new AllocineCriticsPageBuilder(this.Driver, newUrl, this._cinema);
                    pageBuilder.Build();
                    // UnionWith depends on the equality of Commentator objects, not on the Link
                    // match used inside a single page.
                    this.Commentators.UnionWith(pageBuilder.Commentators);
                }
                catch (Exception e)
                {
                    Logger.Error($"****error page {i} {e.ToString()}");
                    continue;
                }
            }
        }

        #endregion
    }
}
