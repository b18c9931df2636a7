/*
 * Reads a Cinema's spectator rating summary. Build stamps the critics parse date and loads the
 * page. Unless the page shows the no-critics marker or a 404 marker, it reads the share and count
 * of voters for each star level from 1 to 5 into SpectatorCritics.Notes. The constructor replaces
 * any earlier SpectatorCritics with a new one. Reading the paged commentators is left to a
 * subclass, which sets AllocinePagesBuilder. Without it, IsReadyToSave is false and SaveComments
 * stores nothing, while Save still updates the Cinema.
 */
namespace CineBot.Parser.Builders.AllocineCriticsBuilders
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Common.Datas;
    using Common.SharedObject.Critics;
    using Common.SharedObject.Cinemas;
    using Common.SharedObject.PersonBases;
    using Common.Updaters._Series;
    using Common.Updaters.Movies;

    using Evrifen.Service.Utilities;

    using HtmlAgilityPack;

    using OpenQA.Selenium;

    using Unity;

    public class AllocineCriticsBuilder : GenericBuilder
    {
        #region Fields

        protected Cinema Cinema;

        /// <summary>
        /// Set when the page has no critics or is a 404, so a subclass can stop after the base
        /// build.
        /// </summary>
        protected bool HasNotCriticsPage;

        protected AllocineSpectatorCriticsPagesBuilder AllocinePagesBuilder;

        #endregion

        #region Constructors and Destructors

        public AllocineCriticsBuilder(
            IWebDriver driver,
            string url,
            Cinema cinema)
            : base(driver, url)
        {
            this.Cinema = cinema;
            this.Cinema.SpectatorCritics = new SpectatorCritics();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Reads straight from AllocinePagesBuilder, so it throws until a subclass has set that
        /// builder.
        /// </summary>
        public HashSet<Commentator> Commentators
        {
            get
            {
                return this.AllocinePagesBuilder.Commentators;
            }
        }

        #endregion

        #region Public Methods and Operators

        public override void Build()
        {
            // Stamped before the page loads, so the date is set even when the page turns out to
            // hold no critics.
            this.Cinema.CriticsParseDate = DateTime.Now;
            this.LoadPage();
            IWebElement isNoCriticsPageElement = Utility.FindElementIfExists(
                this.Driver,
                By.XPath("//span//div[contains(text(), 'Critiques spectateurs')]"));
            IWebElement is404PageElement =
                Utility.FindElementIfExists(
                    this.Driver,
                    By.XPath(@"//*[contains(@class,'error-404')]"));

            if (isNoCriticsPageElement != null || is404PageElement != null)
            {
                this.HasNotCriticsPage = true;
                Logger.Warning($@"no critics for this movie {this.Cinema.GetLink()}");
                return;
            }

            // A page without the by-note table leaves Notes empty.
            var criticsReviewUserTable = this.PageResult.SelectSingleNode("//div[@class='reviews-users-by-note']");

            if (criticsReviewUserTable == null)
            {
                return;
            }

            // i runs from 1 to 5 and picks the star class n10 to n50; for example, i = 3 looks for
            // 'n30 stareval-stars'. A level that is not on the page is skipped.
            for (int i = 1; i < 6; i++)
            {
                var noteBlocs = criticsReviewUserTable.SelectSingleNode(
                    $@".//div[contains(@class,'n{i}0 stareval-stars')]");

                if (noteBlocs != null)
                {
                    // The counts sit three levels above the star element; a level that fails to
                    // parse is left out.
                    var criticNote = GetCriticsNote(noteBlocs.ParentNode.ParentNode.ParentNode, i);
                    if (criticNote != null)
                        this.Cinema.SpectatorCritics.Notes.Add(criticNote);
                }
            }
        }

        /// <summary>
        /// Builds a CriticNote for one star level. A missing percent or count element leaves that
        /// field at its default. For example, '12,5%' becomes 12.5 under fr-FR, where the comma is
        /// the decimal separator. '42 critiques' becomes 42 and '1 critique' becomes 1. The plural
        /// is removed first; otherwise removing ' critique' would leave a trailing 's'.
        /// </summary>
        private static CriticNote GetCriticsNote(HtmlNode node, int note)
        {
            try
            {
                var criticNote = new CriticNote { Note = note };
                var votersCountPourcent = node.SelectSingleNode(".//span[@class='item-unit']//strong[@class='percent']");
                if (votersCountPourcent != null)
                {
                    criticNote.VotersCountPourcent =
                        double.Parse(Utility.InnerTextCleaner(votersCountPourcent.InnerText).Replace("%", string.Empty), new CultureInfo("fr-FR"));
                }

                var votersCount = node.SelectSingleNode(".//span[@class='item-unit']//span[@class='nb']");
                if (votersCount != null)
                {
                    criticNote.VotersCount =
                        int.Parse(Utility.InnerTextCleaner(votersCount.InnerText).Replace(" critiques", string.Empty).Replace(" critique", string.Empty));
                }

                return criticNote;
            }
            catch (Exception e)
            {
                // Any parse failure is logged and yields null, which the caller leaves out.
                Logger.Error(e.ToString());
                return null;
            }
        }

        #endregion

        /// <summary>
        /// False until a subclass has set AllocinePagesBuilder and some commentator holds a critic.
        /// </summary>
        internal bool IsReadyToSave()
        {
            return this.AllocinePagesBuilder != null
                   && this.AllocinePagesBuilder.Commentators.Any(a => a.Critics.Any());
        }

        internal void SaveComments()
        {
            if (this.AllocinePagesBuilder != null)
            {
                MongoContext.Instance.CommentatorCollectionFactory.Add(
                    this.AllocinePagesBuilder.Commentators.Where(a => a.Critics.Any()).ToList());
            }
        }

        /// <summary>
        /// Comments are saved first. The Cinema update runs even when no comment was stored.
        /// </summary>
        internal void Save()
        {
            this.SaveComments();
            var movieUpdater = Container.Resolve<IMovieUpdater>(EntityUpdaterType.Cinema.ToString());
            movieUpdater.Update(this.Cinema);
        }
    }
}
