/*
 * Reads one page of spectator reviews into Commentator objects. Build loads the page and selects
 * every review row that matches CommentatorPattern. It builds a Commentator from each row through
 * CommentatorFromAllocineFactory and keeps it only when the factory produced one whose Link is not
 * yet in the set. A page with no matching row throws, and the pages builder catches that for the
 * page. A single row that fails is logged, and the other rows are still read.
 */
namespace CineBot.Parser.Builders.AllocineCriticsBuilders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CineBot.Parser.Builders.EntityFactories.Commentators;

    using Common.SharedObject.Cinemas;
    using Common.SharedObject.PersonBases;

    using HtmlAgilityPack;

    using MoreLinq;

    using OpenQA.Selenium;

    public class AllocineCriticsPageBuilder : GenericBuilder
    {
        #region Fields

        public const string CommentatorPattern = "//section[@class='section']//div[@class='row item hred']";

        private HtmlNodeCollection _commentatorPagesPack;

        private readonly Cinema _cinema;

        #endregion

        #region Constructors and Destructors

        public AllocineCriticsPageBuilder(IWebDriver driver, string url, Cinema cinema)
            : base(driver, url)
        {
            this._cinema = cinema;
            this.Commentators = new HashSet<Commentator>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Starts empty in the constructor and is filled only by Build.
        /// </summary>
        public HashSet<Commentator> Commentators { get; private set; }

        #endregion

        #region Public Methods and Operators

        public override void Build()
        {
            this.LoadPage();

            this._commentatorPagesPack = this.PageResult.SelectNodes(CommentatorPattern);
            if (this._commentatorPagesPack == null)
            {
                // A page with no review rows, such as a page past the last one, ends here with an
                // exception.
                throw new Exception(string.Format("SelectNodes return null with this pattern {0}", CommentatorPattern));
            }

            this._commentatorPagesPack.ForEach(
                item =>
                    {
                        try
                        {
                            var commentatorFactory = new CommentatorFromAllocineFactory(item, this._cinema.Link);
                            commentatorFactory.Build();
                            if (commentatorFactory.Commentator == null)
                            {
                                return;
                            }

                            // Duplicates are matched on Link, so two reviews by the same commenter
                            // on this page give one entry.
                            if (this.Commentators.All(a => (a.Link != commentatorFactory.Commentator.Link)))
                            {
                                this.Commentators.Add(commentatorFactory.Commentator);
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"**** error {e.ToString()}");
                        }
                    });
        }

        #endregion
    }
}
