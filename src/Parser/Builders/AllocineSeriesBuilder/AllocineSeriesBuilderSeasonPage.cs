/*
 * Fills one season of a series from its season page. The constructor looks in Series.Seasons for
 * the Season whose link equals the page URL and adds a new one if none is found, so building the
 * same page again updates the same object. Build loads the page once and then runs each section
 * step in turn. Episodes reuse the loaded page, and so do videos when the page lists them itself.
 * Photos, casting and separately linked videos go to their own page builders, using URLs read
 * here. The seasons list builder calls SetPostion to record the season's order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using CineBot.Parser.Builders.AllocineSeriesBuilders;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using Common.SharedObject.ESeries;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilder
{
    public class AllocineSeriesBuilderSeasonPage : AllocineSeriesPartBuilder
    {
        /// <summary>
        /// Season being filled. It is passed to the video, photo and casting builders so that their
        /// results are attached to this season.
        /// </summary>
        private Season _season;

        public AllocineSeriesBuilderSeasonPage(IWebDriver driver, string url, Series series) : base(driver, url, series)
        {
            // Matching uses the exact link. SingleOrDefault throws if two stored seasons share
            // this link, and that exception escapes the constructor.
            _season = Series.Seasons.SingleOrDefault(a => a.Link == Url);

            if (_season == null)
            {
                _season = new Season
                {
                    Link = Url
                };
                Series.Seasons.Add(_season);
            }
        }

        public override void Build()
        {
            try
            {
                // LoadPage must run first because every step below reads PageResult. An exception
                // in any step is logged below and skips all the steps after it, so this order
                // decides which sections survive a failure.
                LoadPage();
                BuildName();
                BuildNote();
                BuildNotant();
                BuildEpisodes();
                BuildVideos();
                BuildPhotos();
                BuildCasting();
                BuildCritics();
            }
            catch (Exception ex)
            {
                Logger.Error(
                    $" ******** error {ex.ToString()}");
            }
        }

        private void BuildName()
        {
            var nameNode = PageResult.SelectSingleNode("//div[@id='col_main']//span[1]//span");
            if (nameNode == null)
                return;
            // Only line breaks are stripped, so any spaces around the title are kept.
            var name = nameNode.InnerText.Replace("\r\n", string.Empty);
            _season.Name = name;
        }

        private void BuildNote()
        {
            var noteNode = PageResult.SelectSingleNode("//div[@id='col_main']//span[@class='note']");
            if (noteNode == null)
                return;
            // The rating uses a French decimal comma, so "3,8" becomes "3.8" before parsing with
            // the invariant culture.
            var note = noteNode.InnerText.Replace("\r\n", string.Empty).Replace(",", ".");
            if (!string.IsNullOrEmpty(note))
                _season.Note = double.Parse(note, CultureInfo.InvariantCulture);
        }

        private void BuildNotant()
        {
            var notantNode = PageResult.SelectSingleNode("//div[@id='col_main']//span[@data-prop='ratingCount']");

            if (notantNode == null)
                return;

            var notant = notantNode.InnerText.Replace("\r\n", string.Empty).Replace(",",".");
            // Removes every whitespace character, so a count shown as "1 234" becomes "1234"
            // before parsing.
            notant = Regex.Replace(notant,@"\s+", "");

            if(!string.IsNullOrEmpty(notant))
                _season.Note = double.Parse(notant);
        }

        private void BuildEpisodes()
        {
            // The episodes builder receives the whole Series rather than _season.
            var episodesPage = new AllocineSeriesBuilderEpisodesPage(Driver,Url, Series);
            episodesPage.SetPageResult(PageResult);//Permet d'utiliser la même page
            episodesPage.Build();
        }

        private void BuildVideos()
        {
            //  Video Section
            var trailerPageNodes = PageResult.SelectNodes("//div[@id='col_main']//a[contains(@class,'button btn-default btn-medium')]");

            if(trailerPageNodes==null)
                return;

            // SingleOrDefault throws when more than one button mentions "trailers". Build then
            // logs the error, and photos and casting are skipped.
            var trailerSeasonNode =
                trailerPageNodes.SingleOrDefault(a => a.InnerText.Contains("trailers"));

            // Without a trailers button, videos are read from a media list on this page if one
            // exists; otherwise no videos are built.
            if (trailerSeasonNode == null)
            {
                trailerPageNodes = PageResult.SelectNodes(
                    "//div[@id='col_main']//section[contains(@class,'media-meta-list')]");

                if (trailerPageNodes != null)
                {
                    var page = new AllocineSeriesBuilderSeasonVideosPage(Driver,Url, _season);
                    page.SetPageResult(PageResult); //Permet d'utiliser la même page
                    page.Build();
                }
            }
            else
            {
                if (trailerSeasonNode.Attributes["href"] == null)
                    return;

                var trailerPageUrl =
                    "http://www.allocine.fr/" + trailerSeasonNode.Attributes["href"].Value;

                // The button points to a separate videos page. This builder gets no page result
                // and works from that URL.
                var page = new AllocineSeriesBuilderSeasonVideosPage(Driver, trailerPageUrl, _season);
                page.Build();
            }
        }

        private void BuildPhotos()
        {
   
            // This step has its own catch, so a photo failure is logged here and casting still
            // runs.
            try
            {
                //  Photo Section
                var photoSeasonNode =
                    PageResult.SelectSingleNode("//div[@id='col_main']//a[contains(@class,'more-photos-button')]");

                if (photoSeasonNode?.Attributes["href"]==null)
                    return;

                var photoSeasonPageUrl =
                    "http://www.allocine.fr/" + photoSeasonNode.Attributes["href"].Value;

                var seasonPhotoPage = new AllocineSeriesBuilderSeasonPhotosPage(Driver, photoSeasonPageUrl, _season);
                seasonPhotoPage.Build();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }

        private void BuildCasting()
        {
            //  Casting Section
            var castingSeasonNode =
                PageResult.SelectSingleNode("//div[@id='col_main']//a[contains(@class,'more-casting-button')]");


            if (castingSeasonNode?.Attributes["href"]==null)
                return;

            var castingPageUrl =
                "http://www.allocine.fr/" + castingSeasonNode.Attributes["href"].Value;

            // Casting has no catch of its own, so its errors reach the handler in Build.
            var castingPage = new AllocineSeriesBuilderSeasonCastingPage(Driver, castingPageUrl, _season);
            castingPage.Build();
        }

        private void BuildCritics()
        {
            // Not used
        }

        public void SetPostion(int position)
        {
            _season.Position = position;
        }
    }
}
