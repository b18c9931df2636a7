/*
 * Parses one page of spectator reviews into a set of commentators. Build loads the page, selects
 * every review block, and hands each block to CommentatorFromAllocineFactory together with the
 * cinema link. Null results are skipped, and a Link already in the set is not added again. A page
 * with no review blocks throws; AllocineSpectatorCriticsPagesBuilder catches and logs that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.Parser;
using CineBot.Parser.Builders.EntityFactories.Commentators;
using CineBot.Persisters;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.ParserLib
{
    public  class AllocineCriticsPageBuilder : GenericBuilder
    {
        #region Fields
        /// <summary>
        /// XPath for review blocks. If nothing matches, Build throws.
        /// </summary>
        public const String  _commentatorPattern = "//section[@class='section']//div[@class='row item hred']";

        private HtmlNodeCollection _commentatorPagesPack;
        private Cinema _cinema;
        #endregion

        #region Propery

        public HashSet<Commentator> Commentators { get; private set; }
        #endregion

        #region Contructors

        public AllocineCriticsPageBuilder(IWebDriver driver, String url, Cinema cinema)
            : base(driver, url)
        {
            _cinema = cinema;
            Commentators = new HashSet<Commentator>();
        }
        #endregion

        #region Methods

        public override void Build()
        {
            LoadPage();

            _commentatorPagesPack = PageResult.SelectNodes(_commentatorPattern);

            if (_commentatorPagesPack == null)
                throw new Exception(string.Format("SelectNodes return null with this pattern {0}", _commentatorPattern ));

            _commentatorPagesPack.ForEach(item =>
            {
                // Each block has its own try/catch, so one bad review is logged and the rest of
                // the page still counts.
                try
                {
                    CommentatorFromAllocineFactory commentatorFactory =
                        new CommentatorFromAllocineFactory(item, _cinema.Link);
                    commentatorFactory.Build();
                    if (commentatorFactory.Commentator == null)
                        return;

                    // Deduplicates by Link with a scan of the whole set. For a repeated Link, the
                    // first commentator stays.
                    if (Commentators.All(a => a.Link != commentatorFactory.Commentator.Link))
                        Commentators.Add(commentatorFactory.Commentator);
                    else
                    {
                        var dummyCommentator = Commentators.SingleOrDefault(a => a.Link == commentatorFactory.Commentator.Link);
                        dummyCommentator = commentatorFactory.Commentator;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("**** error {0}", ex.ToString()));
                }
            });
        }
        #endregion
    }
}
