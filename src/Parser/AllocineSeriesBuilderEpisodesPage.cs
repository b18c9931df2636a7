/*
 * Reads a season's episode list into a private list, then attaches it to the season whose Link
 * equals the URL given to the constructor. Build calls no LoadPage, so PageResult must already
 * hold the page, for example through SetPageResult.
 */
namespace CineBot.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Common.SharedObject.ESeries;

    using HtmlAgilityPack;

    using MoreLinq;

    using OpenQA.Selenium;

    public class AllocineSeriesBuilderEpisodesPage : AllocineSeriesPartBuilder
    {
        /// <summary>
        /// The constructor URL, matched against Season.Link to find which season receives the
        /// episodes.
        /// </summary>
        private string _seasonUrl;

        private List<Episode> _episodes;

        public AllocineSeriesBuilderEpisodesPage(IWebDriver driver, string url, Series series)
            : base(driver, url, series)
        {
            this._seasonUrl = url;
            this._episodes = new List<Episode>();
        }

        public override void Build()
        {
            this.BuildEpisodes();
            this.SetUpToSeries();
        }

        private void BuildEpisodes()
        {
            try
            {
                var episodes = this.PageResult.SelectNodes("//div[@class='episodes_list_inner']//h2//span[@class='link w-episode_list_details_toggle-link w-episode_list_details_toggle-clickable-element']");

                if (episodes == null || !episodes.Any()) return;

                // Nodes are reversed before numbering, so with page order A, B, C the positions
                // are C=1, B=2, A=3.
                episodes.Reverse().Select((o, i) => new { node = o, index = i })
                    .ToList()
                    .ForEach(episodePack =>
                    {
                        var episode = new Episode();
                        var titleNode = episodePack.node.SelectSingleNode(".//span[@class='episode-title']");
                        if (titleNode != null)
                        {
                            episode.Name = titleNode.InnerText;
                        }
                        // Without this attribute the episode keeps no link but is still added.
                        var linkAttribute = episodePack.node.Attributes["data-episodelistdetailstoggleurl"];
                        if (linkAttribute != null)
                        {
                            episode.Link = "http://www.allocine.fr/" + linkAttribute.Value;
                        }
                        // The position is set before the name check, so a skipped duplicate leaves
                        // a gap in the numbering.
                        episode.Position = episodePack.index + 1;
                        // Deduplication is by Name; episodes with no title node all have a null
                        // Name, so only the first of them is kept.
                        if (this._episodes.All(a => a.Name != episode.Name))
                        {
                            this._episodes.Add(episode);
                        }
                    });
            }
            catch (Exception e)
            {
                // The exception is dropped, so Build goes on to SetUpToSeries with whatever
                // episodes were collected before the failure.
                e.ToString();
            }
        }

        private void SetUpToSeries()
        {
            // SingleOrDefault throws if two seasons share this link; AllocineSeriesSeasonsBuilder
            // deduplicates by Link to prevent that.
            Season season = this.Series.Seasons.SingleOrDefault(a => a.Link == this._seasonUrl);

            // An empty result leaves the season's existing episodes in place.
            if (season != null && this._episodes.Any())
            {
                season.Episodes = this._episodes;
            }
        }

        public void SetPageResult(HtmlNode pageResult)
        {
            this.PageResult = pageResult;
        }
    }
}
