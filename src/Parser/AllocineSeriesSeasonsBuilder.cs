/*
 * Collects season links from the page's button tabs into Series.Seasons, numbering them from the
 * last tab. A page with no tabs is itself treated as season 1 under its own Url. Build calls no
 * LoadPage, so PageResult must already hold the page.
 */
namespace CineBot.Parser
{
    using System.Linq;

    using Common.SharedObject;
    using Common.SharedObject.ESeries;

    using MoreLinq;

    using OpenQA.Selenium;

    public class AllocineSeriesSeasonsBuilder : AllocineSeriesPartBuilder
    {
        public AllocineSeriesSeasonsBuilder(IWebDriver driver, string url, Series series) : base(driver, url, series)
        {
        }
        public override void Build()
        {
            this.BuildSeasonInfos();
        }

        private void BuildSeasonInfos()
        {
            var query = "//div[@id='col_main']//ul[@class='button_tabs']//li";

            var seasonNodes = this.PageResult.SelectNodes(query);

            if (seasonNodes != null)
            {
                // The reversed list is numbered from 1, so the last tab on the page gets position
                // 1, as in the fallback branch.
                seasonNodes.Reverse().Select((o, i) => new { node = o, index = i })
                    .ToList()
                    .ForEach(seasonPack =>
                    {
                        // Tabs without an anchor or href are skipped, but they still used up an
                        // index, so later positions keep a gap.
                        if (seasonPack.node.Element("a") == null) return;
                        var hrefAttribute = seasonPack.node.Element("a").Attributes["href"];
                        if (hrefAttribute == null) return;

                        var linkValue = "http://www.allocine.fr/" + hrefAttribute.Value;

                        // Deduplicating by Link keeps reruns from adding seasons twice and keeps
                        // each link unique for the episodes builder's SingleOrDefault.
                        if (Series.Seasons.All(a => a.Link != linkValue))
                        {
                            this.Series.Seasons.Add(new Season { Link = linkValue, Position = seasonPack.index + 1 });
                        }
                    });
            }
            else
            {
                // Without tabs, the builder's own Url becomes season 1, unless that link is
                // already listed.
                if (this.Series.Seasons.All(a => a.Link != Url))
                {
                    this.Series.Seasons.Add(new Season() { Link = Url, Position = 1 });
                }
            }
        }
    }
}
