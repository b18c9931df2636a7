/*
 * Collects a Season's videos from the series videos page. When the page has several sections, each
 * section's title bar is read for a season number, and only sections matching Season.Position are
 * passed to BuildVideos. A page with one section is used whole, without checking its title.
 * BuildVideos builds each video through the factory registry and adds it unless its Link is
 * already in Season.Videos.
 */
using HtmlAgilityPack;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using CineBot.Parser.Builders.EntityFactories;
using CineBot.Parser.Builders.EntityFactories.Videos;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using MoreLinq;
using OpenQA.Selenium;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace CineBot.Parser.Builders.AllocineSeriesBuilder
{
    public class AllocineSeriesBuilderSeasonVideosPage : AllocineSeriesBuilderSeasonPart
    {
        public AllocineSeriesBuilderSeasonVideosPage(IWebDriver driver, string url, Season season)
            : base(driver, url, season)
        {
        }

        public override void Build()
        {
            // A node given through SetPageResult is used as is; otherwise the page is loaded here.
            if (PageResult == null)
                LoadPage();

            var pageNodes = PageResult.SelectNodes("//div[@id='col_main']//section");

            if (pageNodes == null)
                return;

            if (pageNodes.Count > 1)
            {
                // Sections are visited last to first, so with the Link check the latest section on
                // the page adds a shared video first.
                pageNodes.Select((o, i) => new { node = o, index = i }).Reverse()
                    .ForEach(videosPack =>
                    {
                        try
                        {
                            var videoNodes = videosPack.node.SelectNodes(".//article//figure");

                            if (videoNodes == null)
                                return;
                            var titleLabel = videoNodes.FirstOrDefault().SelectSingleNode(".//div[contains(@class,'titlebar')]");

                            if (titleLabel == null)
                                return;

                            // Example: a title "Vidéos saison 3 " with line breaks removed gives
                            // value " 3", trimmed to 3; only the lowercase word "saison" matches.
                            var seasonMatch = Regex.Match(titleLabel.InnerText.Replace("\r\n", string.Empty), @"\s.*saison(?<value>.*[0-9]+)\s.*");

                            if (seasonMatch != null && seasonMatch.Groups["value"] != null)
                            {
                                // A title with no season number ends this section without adding
                                // videos.
                                if (string.IsNullOrEmpty(seasonMatch.Groups["value"].Value))
                                    return;

                                var seasonNum = int.Parse(seasonMatch.Groups["value"].Value.Trim());

                                if (Season.Position == seasonNum)
                                {
                                    BuildVideos(videosPack.node);
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            // Any failure, such as a value int.Parse cannot read, is logged and
                            // the loop moves on to the next section.
                            Logger.Error(exception.ToString());
                        }
                    });
            }
            else if (pageNodes.Count == 1)
            {
                BuildVideos(pageNodes.FirstOrDefault());
            }
        }

        private void BuildVideos(HtmlNode node)
        {
            node.SelectNodes(".//article//figure")
                .ForEach(videoNode =>
                {
                    // The registry result is cast to VideoFactory; anything else becomes null and
                    // the node is skipped.
                    var factory = EntityFactoryFabric.Instance.Get(typeof(SeriesVideoFactory), videoNode) as VideoFactory;
                    
                    if(factory == null)
                        return;

                    factory.Build();

                    // Deduplicates by Link across all sections and earlier builds.
                    if (Season.Videos.All(a => a.Link != factory.Video.Link))
                        Season.Videos.Add(factory.Video);
                });
        }

        /// <summary>
        /// Call before Build to parse a node already in hand instead of loading the URL.
        /// </summary>
        public void SetPageResult(HtmlNode node)
        {
            PageResult = node;
        }
    }
}
