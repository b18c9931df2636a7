/*
 * Reads the comment thread embedded in a Cinema's page and turns its commenters into critics.
 * Build loads the page, waits, and switches the driver into the iframe whose name contains 'dsq-'.
 * It then repeatedly parses the loaded comments into a set of Commentator objects and clicks the
 * load more button to extend the thread. Reading stops when the button is gone or hidden, or when
 * the oldest loaded comment predates the Cinema's release date. The collected commentators feed
 * CriticsFromCommentsFactory, whose result goes on the Cinema only when it reports ready.
 * IsReadyToSave and Save then store the commentators that have critics and update the Cinema.
 */
namespace CineBot.Parser.Builders.AllocineCriticsBuilders
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;

    using CineBot.Parser.Builders.EntityFactories.Commentators;

    using Common.Datas;
    using Common.SharedObject.Cinemas;
    using Common.SharedObject.Critics;
    using Common.SharedObject.PersonBases;
    using Common.Updaters._Series;
    using Common.Updaters.Movies;

    using Evrifen.Service.Utilities;

    using HtmlAgilityPack;

    using MoreLinq;

    using OpenQA.Selenium;

    using Unity;

    #endregion

    public class AllocineCinemaCriticsOnCommentsBuilder : GenericBuilder
    {
        #region Fields

        private readonly Cinema _cinema;

        /// <summary>
        /// Each commentator is held once. Matching is done by Link in SetUpCommentators, not by the
        /// set's own equality.
        /// </summary>
        private readonly HashSet<Commentator> _commentators;

        #endregion

        #region Constructors and Destructors

        public AllocineCinemaCriticsOnCommentsBuilder(
            IWebDriver driver,
            string url,
            Cinema cinema)
            : base(driver, url)
        {
            this._cinema = cinema;
            this._commentators = new HashSet<Commentator>();
        }

        #endregion

        #region Public Methods and Operators

        public override void Build()
        {
            LoadPage();

            try
            {
                // Gives the page five seconds to create the comment iframe. If no frame matches,
                // FindElement throws and the outer catch logs it.
                Thread.Sleep(5000);
                // From here on, driver searches look inside the comment frame instead of the outer
                // page.
                Driver.SwitchTo().Frame(Driver.FindElement(By.XPath("//iframe[contains(@name,'dsq-')]")));

                SetPageResult();

                // The button is looked up before the loop and again after each click, so each pass
                // tests the current button.
                IWebElement loadMoreElement = Utility.FindElementIfExists(
                    Driver,
                    By.XPath("//*[@class='btn load-more__button']"));

                // Reads the loaded comments, then stops when no "load more" button exists or it is
                // hidden, so a thread with a single page of comments is read only once.
                while (true)
                {
                    try
                    {
                        HtmlNodeCollection timeNodes = this.PageResult.SelectNodes(
                            "//div[@class='post-body']//span[@class='post-meta']//a[@class='time-ago']");
                        if (timeNodes == null)
                        {
                            // With no time stamps found there is no comment to read.
                            break;
                        }

                        HtmlNodeCollection commentBlocs = this.PageResult.SelectNodes(
                            "//div[@class='post-content']");
                        if (commentBlocs != null)
                        {
                            this.SetUpCommentators(commentBlocs);
                        }

                        // For example, if the oldest loaded comment is two days older than the
                        // release date, loading stops, since earlier comments cannot come from
                        // after release.
                        if (loadMoreElement == null || !loadMoreElement.Displayed || GetMinDate(timeNodes) < this._cinema.ReleaseDate)
                        {
                            break;
                        }

                        ((IJavaScriptExecutor)Driver).ExecuteScript("arguments[0].click();", loadMoreElement);
                        Thread.Sleep(2000);

                        // Finds the button again once the new comments have had time to load. The
                        // result decides, in the next pass, whether loading goes on.
                        Utility.TryAction(
                            () =>
                                {
                                    loadMoreElement = Utility.FindElementIfExists(
                                        Driver,
                                        By.XPath("//*[@class='btn load-more__button']"));

                                    Thread.Sleep(3000);
                                },
                            30);

                        // Re-reads the page so the next pass sees the old and new comments
                        // together; commenters already held are skipped by Link.
                        SetPageResult();
                    }
                    catch (Exception e)
                    {
                        // A failing pass is logged and ends the reading; the commentators read so
                        // far are kept.
                        Logger.Error(e.ToString());
                        break;
                    }


                }

                // With no commentator, the Cinema's CriticsFromComments is left as it was.
                if (!this._commentators.Any())
                {
                    return;
                }

                var criticsFromCommentsFactory =
                    new CriticsFromCommentsFactory(this._commentators, this._cinema.Link);
                criticsFromCommentsFactory.SetUpCritics();
                // Only a non-null result that reports ready replaces the Cinema's
                // CriticsFromComments.
                if (criticsFromCommentsFactory.CriticsFromComments != null
                    && criticsFromCommentsFactory.CriticsFromComments.IsReady())
                {
                    this._cinema.CriticsFromComments = criticsFromCommentsFactory.CriticsFromComments;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a Commentator from each comment block through CommentatorFromDisqusFactory. A
        /// block that yields no commentator is skipped, and one whose Link is already held is
        /// dropped, so re-reading the whole thread after each click adds only new commenters.
        /// </summary>
        private void SetUpCommentators(HtmlNodeCollection commentBlocs)
        {
            commentBlocs.ForEach(
                commentBloc =>
                    {
                        var commentatorFactory = new CommentatorFromDisqusFactory(commentBloc, this._cinema.Link);
                        commentatorFactory.Build();
                        if (commentatorFactory.Commentator == null)
                        {
                            return;
                        }

                        if (this._commentators.All(a => (a.Link != commentatorFactory.Commentator.Link)))
                        {
                            this._commentators.Add(commentatorFactory.Commentator);
                        }
                    });
        }

        /// <summary>
        /// Parses each time stamp's title attribute as a French date with the day name and returns
        /// the earliest. A title that does not match the pattern makes ParseExact throw, and the
        /// loop's catch then ends the reading.
        /// </summary>
        private static DateTime GetMinDate(HtmlNodeCollection nodes)
        {
            return nodes.Select(
                a =>
                    DateTime.ParseExact(
                        Utility.InnerTextCleaner(a.Attributes["title"].Value),
                        "dddd d MMMM yyyy HH:mm", // format: jeudi 27 octobre 2016 06:22
                        new CultureInfo("fr-FR"))).Min();
        }

        /// <summary>
        /// True when at least one commentator has a critic; the wrapper saves only in that case.
        /// </summary>
        internal bool IsReadyToSave()
        {
            return this._commentators.Any(a => a.Critics.Any());
        }

        internal void Save()
        {
            // Only commentators with critics are stored. The Cinema is then updated through the
            // updater registered under the Cinema key.
            MongoContext.Instance.CommentatorCollectionFactory.Add(this._commentators.Where(a => a.Critics.Any()).ToList());
            var movieUpdater = this.Container.Resolve<IMovieUpdater>(EntityUpdaterType.Cinema.ToString());
            movieUpdater.Update(this._cinema);
        }

        #endregion
    }
}
