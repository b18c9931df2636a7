/*
 * Builds one season of a series from its episodes page and links it into the series. Build takes
 * the season already on the series whose Link equals this page URL, or makes a new one from the
 * URL. It then loads the page, lists the episodes, runs the details builder on each stored
 * episode, and attaches the season to the series if it is not there yet. Episode discovery must
 * run before the details step, because the details step only walks the season's episode list.
 */
using Common.Containers;
using Common.SharedObject.ESeries;
using CineBot.Container;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using System;
using System.Linq;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesBuilderEpisodesPage : AllocineSeriesPartBuilder
    {
        private readonly IEpisodeDetailsBuilder  _episodeCastingBuilder;

        private Season _season;

        public AllocineSeriesBuilderEpisodesPage(IWebDriver driver, string url, Series series) : base(driver, url,
            series)
        {
           // The details builder is resolved with the base class's Logger, so its messages go to
           // the same logger as this page's.
           _episodeCastingBuilder = UnityContainerWebParser.GetContainer().Resolve<IEpisodeDetailsBuilder>(new ParameterOverride("logger", Logger));
        }

        public override void Build()
        {
            _season =
                Series.Seasons?.Find(a => a.Link == Url)
                ?? UnityContainerCommon.GetContainer().Resolve<ISeasonFactory>().Create(Url);

            LoadPage();
            BuildEpisodes();
            BuildCastingEpisodes();
            SetUpToSeries();
        }

        private void BuildEpisodes()
        {
            try
            {
                var episodes = PageResult.SelectNodes("//div[@class='episodes_list_inner']//h2//span[@class='link w-episode_list_details_toggle-link w-episode_list_details_toggle-clickable-element']");

                if (episodes == null || !episodes.Any()) return;

                // Episodes are taken in reverse page order and numbered from 1, so with three
                // episodes the last one on the page gets position 1 and the first gets 3.
                episodes.Reverse().Select((o, i) => new { node = o, index = i })
                        .ToList()
                        .ForEach(episodePack =>
                 {
                     var episode = new Episode();
                     var nameNode = episodePack.node.SelectSingleNode(".//span[@class='episode-title']");
                     if (nameNode != null)
                     {
                         episode.Name = nameNode.InnerText;
                     }

                     var attribute = episodePack.node.Attributes["data-episodelistdetailstoggleurl"];
                     if (attribute != null)
                     {
                         episode.Link = $"{ParsingConsts.AllocineUrl}{attribute.Value}";
                     }

                     episode.Position = episodePack.index + 1;


                     if (_season.Episodes == null)
                     {
                         _season.Episodes = new System.Collections.Generic.List<Episode>();
                     }

                     // Duplicates are judged by name only. An episode already in the season keeps
                     // its old data, and a later episode with the same name, or a second one with
                     // no name, is dropped.
                     if (_season.Episodes.All(a => a.Name != episode.Name))
                     {
                         _season.Episodes.Add(episode);
                     }


                 });
            }
            catch (Exception e)
            {
                // Any exception stops the listing, but episodes added before it stay in the
                // season.
                Logger.Error(e.ToString());
            }
        }

        private void BuildCastingEpisodes()
        {
            // A season with no episodes stored and none found has a null list, and nothing to do.
            foreach (var seriesEpisode in _season.Episodes ?? Enumerable.Empty<Episode>())
            {
                _episodeCastingBuilder.Build(Driver, Series, _season, seriesEpisode);
            }
        }

        private void SetUpToSeries()
        {
            if (Series.Seasons == null)
            {
                Series.Seasons = new System.Collections.Generic.List<Season>();
            }

            if (Series.Seasons.All(a => a.Link != _season.Link))
            {
                Series.Seasons.Add(_season);
            }
        }

        public void SetPageResult(HtmlNode pageResult)
        {
            PageResult = pageResult;
        }
    }
}
