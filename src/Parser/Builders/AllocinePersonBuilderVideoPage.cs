/*
 * Loads a person's video page and walks each content section in turn. Each video card in a section
 * is built through the shared factory registry, and complete videos are collected. The batch is
 * then merged into one of the Person's themed video sets, chosen from the section's title bar.
 * Each section runs inside its own try/catch, so a broken section is logged and the rest still
 * run. The person's VideosCount is recomputed once, after every section has been processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.Parser.Builders.EntityFactories;
using CineBot.Parser.Builders.EntityFactories.Videos;
using Common.SharedObject;
using Common.SharedObject.Persons;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    /// <summary>
    /// Fills a Person's interview, report, movie, broadcast and series video sets from one page. It
    /// mutates the Person passed to the constructor.
    /// </summary>
    public class AllocinePersonBuilderVideoPage : GenericBuilder
    {
        private readonly Person _person;

        public AllocinePersonBuilderVideoPage(IWebDriver driver, string url, Person person) : base(
            driver, url)
        {
            _person = person;
        }

        public override void Build()
        {
            LoadPage();
            const string pattern = "//main[@id='content-layout']//section";
            var sectionNodes = PageResult.SelectNodes(pattern);
            if (sectionNodes == null)
            {
                Logger.Info($"pattern {pattern} doesn't match");
                return;
            }
            // ForEach comes from MoreLinq. Inside the lambda, a return only ends the current
            // section and does not stop the remaining sections.
            sectionNodes.Select((o, i) => new { node = o, index = i}).ForEach(
                sectionPack =>
                    {
                        try
                        {
                            const string cardsPattern = ".//div[contains(@class,'card card-video')]";
                            var cardNodes = sectionPack.node.SelectNodes(cardsPattern);
                            if (cardNodes == null)
                            {
                                Logger.Info($"pattern {cardsPattern} doesn't match");
                                // A section with no video cards contributes nothing, and its
                                // category set is not rebuilt.
                                return;
                            }
                                // Collects this section's videos. Duplicates are filtered by Link
                                // below, independent of how Video defines equality.
                                var videos = new HashSet<Video>();
                                cardNodes.ForEach(
                                    figureNode =>
                                        {
                                            // The registry returns an EntityBuilder for
                                            // PersonVideoFactory. Cards whose builder is not a
                                            // VideoBuilder are skipped.
                                            if (!(EntityFactoryFabric.Instance.Get(typeof(PersonVideoFactory), figureNode, _person) is VideoBuilder factory))
                                                return;
                                            factory.Build();
                                            // Incomplete videos are dropped, and a video whose
                                            // Link is already in this batch is kept only once.
                                            if (!factory.Video.IsComplete()) return;
                                            if (videos.All(a => a.Link != factory.Video.Link))
                                                videos.Add(factory.Video);
                                        });
                                const string detailPattern = ".//div[contains(@class,'titlebar')]";
                                var detailsNode = sectionPack.node.SelectSingleNode(detailPattern);
                                string title = detailsNode.InnerText;
                                // The title is tested in this order and the first match wins. A
                                // title containing both "Interviews" and "Films" goes to
                                // InterviewVideos. "Reportages " must be followed by a space to
                                // match. A title matching none of the five strings discards the
                                // batch.
                                if (title.Contains("Interviews"))
                                {
                                    // Rebuilds the set from only its complete entries, then adds
                                    // this section's videos. UnionWith uses the set's own Video
                                    // equality, not the Link comparison used above.
                                    _person.InterviewVideos =
                                            new HashSet<Video>(_person.InterviewVideos.Where(a => a.IsComplete()).ToList());
                                    _person.InterviewVideos.UnionWith(videos);
                                }
                                else if (title.Contains("Reportages "))
                                {
                                    _person.ReportsVideos =
                                            new HashSet<Video>(_person.ReportsVideos.Where(a => a.IsComplete()).ToList());
                                    _person.ReportsVideos.UnionWith(videos);
                                }
                                else if (title.Contains("Films"))
                                {
                                    _person.MoviesVideos =
                                            new HashSet<Video>(_person.MoviesVideos.Where(a => a.IsComplete()).ToList());
                                    _person.MoviesVideos.UnionWith(videos);
                                }
                                else if (title.Contains("Emissions d'actu ou bonus"))
                                {
                                    _person.EmissionVideos =
                                            new HashSet<Video>(_person.EmissionVideos.Where(a => a.IsComplete()).ToList());
                                    _person.EmissionVideos.UnionWith(videos);
                                }
                                else if (title.Contains("Série"))
                                {
                                    _person.SeriesVideos =
                                        new HashSet<Video>(_person.SeriesVideos.Where(a => a.IsComplete()).ToList());
                                    _person.SeriesVideos.UnionWith(videos);
                                }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"Error Person Video Page:{ex} ");
                        }
                    });
            // Runs after all sections, so the count reflects every merged set, including sets from
            // sections that were skipped or failed.
            _person.VideosCount = _person.GetVideosCount();
        }
    }
}
