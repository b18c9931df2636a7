/*
 * Reads comments from an embedded comment frame on a film page, turns each one into a commentator,
 * and derives critics from them for the cinema. Build loads the page and switches the driver into
 * the "dsq-app2" frame, then repeats the same steps: parse the comments shown, and stop when there
 * are no timestamps, when the oldest shown comment predates the release date, or when the
 * load-more button is hidden; otherwise click the button and read the page again. Commentators are
 * kept unique by Link in a private set, and Save stores those with critics along with the cinema.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using CineBot.Parser;
using CineBot.Parser.Builders.EntityFactories.Commentators;
using CineBot.Persisters;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.ParserLib
{
    public class AllocineCinemaCriticsOnCommentsBuilder : GenericBuilder
    {
        private Cinema _cinema;
        private HashSet<Commentator> _commentators;

        public AllocineCinemaCriticsOnCommentsBuilder(IWebDriver driver, String url, Cinema cinema)
            : base(driver, url)
        {
            _cinema = cinema;
            _commentators = new HashSet<Commentator>();
        }

        public override void Build()
        {
            LoadPage();
            // Fixed wait before switching, since switching to a frame that is not present yet
            // makes the driver throw.
            Thread.Sleep(5000);

            Driver.SwitchTo().Frame("dsq-app2");
            SetPageResult();
            var moreButton = Driver.FindElement(By.XPath("//*[@class='btn load-more__button']"));

            while (true)
            {
                var nodesTime = PageResult.SelectNodes("//div[@class='post-body']//span[@class='post-meta']//a[@class='time-ago']");
                // With no timestamps there is no comment to read, so the loop ends.
                if (nodesTime == null)
                    break;

                var  nodesComment = PageResult.SelectNodes("//div[@class='post-content']");
                if (nodesComment != null)
                {
                    // Each pass parses every comment shown so far. The Link check in
                    // SetUpCommentators keeps repeats out of the set.
                    SetUpCommentators(nodesComment );
                }

                var minDate = GetMinDate(nodesTime);
                // Once the oldest shown comment is older than ReleaseDate, loading more would only
                // reach earlier comments, so the loop stops.
                if (minDate < _cinema.ReleaseDate || !moreButton.Displayed)
                    break;

                moreButton.Click();
                Thread.Sleep(2000);
                // The button is fetched again after the click, with a further 3-second pause
                // inside the action, and the page is read again below.
                Utility.TryAction(() =>
                {
                   moreButton = Driver.FindElement(By.XPath("//*[@class='btn load-more__button']"));
                    Thread.Sleep(3000);
                }, 30);

                SetPageResult();
            }

            // Critics go to _cinema.CriticsFromComments, not SpectatorCritics, and only when the
            // factory reports them ready.
            if (_commentators.Any())
            {
                CriticsFromCommentsFactory criticsFromCommentsFactory = new CriticsFromCommentsFactory(_commentators, _cinema.Link);
                criticsFromCommentsFactory.SetUpCritics();
                if (criticsFromCommentsFactory.CriticsFromComments != null &&
                    criticsFromCommentsFactory.CriticsFromComments.IsReady())
                {
                    _cinema.CriticsFromComments = criticsFromCommentsFactory.CriticsFromComments;
                }
            }
        }

        private void SetUpCommentators(HtmlNodeCollection commentBlocs)
        {
            commentBlocs.ForEach(commentBloc =>
            {
                CommentatorFromDisqusFactory commentatorFactory =
                     new CommentatorFromDisqusFactory(commentBloc, _cinema.Link);
                commentatorFactory.Build();
                if (commentatorFactory.Commentator == null)
                    return;

                // A commentator with a new Link is added. For a repeated Link, the set keeps the
                // instance that was added first.
                if (_commentators.All(a => a.Link != commentatorFactory.Commentator.Link))
                    _commentators.Add(commentatorFactory.Commentator);
                else
                {
                    var dummyCommentator = _commentators.SingleOrDefault(a => a.Link == commentatorFactory.Commentator.Link);
                    dummyCommentator = commentatorFactory.Commentator;
                }
            });
        }

        private DateTime GetMinDate(HtmlNodeCollection nodes)
        {
            // Takes the minimum over every timestamp shown. Each title must match "dddd d MMMM
            // yyyy HH:mm" with French day and month names, or ParseExact throws out of Build.
            return nodes.Select(a => DateTime.ParseExact(a.Attributes["title"].Value.InnerTextCleaner(), "dddd d MMMM yyyy HH:mm", new CultureInfo("fr-FR"))).Min();
        }
        internal bool IsReadyToSave()
        {
            // Returns true when at least one collected commentator has a critic.
            return _commentators.Any(a => a.Critics.Any());
        }

        internal void Save()
        {
            // Only commentators with critics are stored, and then the cinema is added or updated.
            MongoContext.Instance.CommentatorCollectionFactory.Add(_commentators.Where(a => a.Critics.Any()).ToList());
            CinemaPersisters cinemaPersister = new CinemaPersisters(_cinema);
            cinemaPersister.Persist();
        }
    }
}
