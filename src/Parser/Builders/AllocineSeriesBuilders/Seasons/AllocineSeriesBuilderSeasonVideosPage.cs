/*
 * Adds a season's videos from a videos page. When the main column has several sections, each one
 * is kept only if its first video's title bar names this season's number. A single section is
 * taken as it is. Every figure in a kept section is built through the entity factory, and the
 * result is appended unless the season already has a video with the same link.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using CineBot.Parser.Builders.EntityFactories;
using CineBot.Parser.Builders.EntityFactories.Videos;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public class AllocineSeriesBuilderSeasonVideosPage : AllocineSeriesBuilderSeasonPart
    {
        public AllocineSeriesBuilderSeasonVideosPage(IWebDriver driver, string url, Season season) : base(driver, url, season)
        {
        }

        public override void Build()
        {
            // A page set earlier through SetPageResult is reused, so the page is loaded only when
            // none was supplied.
            if (PageResult == null)
            {
                LoadPage();
            }

            var videosNodes = PageResult.SelectNodes("//div[@id='col_main']//section");
            if (videosNodes == null)
            {
                return;
            }

            if (videosNodes.Count > 1)
            {
                // Sections are visited last to first. An exception in one section is logged and
                // only that section is skipped.
                videosNodes.Select((o, i) => new { node = o, index = i }).Reverse().ForEach(videosPack =>
                {
                    try
                    {
                        var titleVideosNode = videosPack.node.SelectNodes(".//article//figure")?.FirstOrDefault()?.SelectSingleNode(".//div[contains(@class,'titlebar')]");
                        if (titleVideosNode == null)
                        {
                            return;
                        }

                        // Line breaks are stripped before matching. For a title like "
                        // Bande-annonce saison 2 VF", the group captures " 2", which is trimmed
                        // and parsed as 2. With no match the group value is empty and the section
                        // is skipped.
                        var saisonMatch = Regex.Match(titleVideosNode.InnerText.Replace("\r\n", string.Empty), @"\s.*saison(?<value>.*[0-9]+)\s.*");
                        if (saisonMatch.Groups["value"] != null)
                        {
                            if (string.IsNullOrEmpty(saisonMatch.Groups["value"].Value))
                            {
                                return;
                            }

                            // A captured value with non-digit characters makes int.Parse throw.
                            // The catch below logs it, and the section is ignored.
                            var finded = int.Parse(saisonMatch.Groups["value"].Value.Trim());
                            if (Season.Position == finded)
                            {
                                BuildVideos(videosPack.node);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        GenericBuilder.Logger.Error(e.ToString());
                    }

                });
            }
            else if (videosNodes.Count == 1)
            {
                BuildVideos(videosNodes.FirstOrDefault());
            }
        }

        private void BuildVideos(HtmlAgilityPack.HtmlNode node)
        {
              node.SelectNodes(".//article//figure")?.ForEach(videoNode =>
              {
                  var factory = EntityFactoryFabric.Instance.Get(typeof (SeriesVideoBuilder), videoNode, Season) as VideoBuilder;
                  if (factory != null)
                  {
                      factory.Build();

                      // Deduplicates by link, so building the same page twice does not add a video
                      // twice.
                      if (Season.Videos.All(a => a.Link != factory.Video.Link))
                      {
                          Season.Videos.Add(factory.Video);
                      }
                  }
              });
        }

        public void SetPageResult(HtmlAgilityPack.HtmlNode node)
        {
            PageResult = node;
        }
    }
}
