/*
 * Adds season entries to a series from the season tabs on its page. Each entry is created through
 * an ISeasonFactory from the common container, and links already present are skipped.
 */
using System.Linq;
using Common.Containers;
using Common.SharedObject.ESeries;
using HtmlAgilityPack;
using OpenQA.Selenium;
using EFilm = Common.SharedObject.ESeries.Series;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesSeasonsBuilder : AllocineSeriesPartBuilder
    {
        private readonly ISeasonFactory _seasonFactory;

        public AllocineSeriesSeasonsBuilder(IWebDriver driver, string url, EFilm series) : base(driver, url, series)
        {
            _seasonFactory = UnityContainerCommon.GetContainer().Resolve<ISeasonFactory>();
        }

        public override void Build()
        {
            BuildSeasonInfos();
        }

        private void BuildSeasonInfos()
        {
            var pattern = "//div[@id='col_main']//ul[@class='button_tabs']//li";

            var nodes = PageResult.SelectNodes(pattern);
            if (nodes != null)
            {
                // Tabs are numbered after reversal, so with tabs A, B, C the positions are C=0,
                // B=1, A=2. A season that is already stored keeps its earlier Position.
                nodes.Reverse().Select((o, i) => new {node = o, index = i}).ToList().ForEach(seasonPack =>
                {
                    var targetNode = seasonPack.node.Element("a");
                    if (targetNode == null)
                        return;

                    var hrefSeasonAtrribute = seasonPack.node.Element("a").Attributes["href"];
                    if (hrefSeasonAtrribute == null)
                        return;

                    // Links are compared as full strings after prefixing the site root, so the
                    // same season is recognised across runs.
                    var linkValue = "http://www.allocine.fr/" + hrefSeasonAtrribute.Value;
                    if (Series.Seasons.All(a => a.Link != linkValue))
                    {
                        var season = _seasonFactory.Create(linkValue);
                        season.Position = seasonPack.index;
                        Series.Seasons.Add(season);
                    }
                });
                return;
            }

            // Without tabs, the builder's own Url is treated as the only season, with Position 1.
            if (Series.Seasons.All(a => a.Link != Url))
            {

                var season = _seasonFactory.Create(Url);
                season.Position = 1;
                Series.Seasons.Add(season);
            }
        }
    }
}
