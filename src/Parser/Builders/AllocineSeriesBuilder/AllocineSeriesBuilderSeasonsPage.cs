/*
 * Walks a series' list of seasons and builds each one. It loads the given page and reads its tab
 * list. When the last tab links to the all-seasons page, that page is loaded and its season
 * headings are used instead of the tabs. Each entry with a valid link gets an
 * AllocineSeriesBuilderSeasonPage, which adds or updates the season in the shared Series. A page
 * without tabs is treated as a single season at the current URL. Errors are swallowed, so a
 * failing season doesn't stop the others.
 */
using System;
using System.Linq;
using OpenQA.Selenium;
using Common.SharedObject.ESeries;

namespace CineBot.Parser.Builders.AllocineSeriesBuilder
{
    /*
     * 
     * Saison URL generic : 
     *  http://www.allocine.fr/series/episodes-{0}/saison-{1}/
     *      {0} = id de la serie 
     *      {1} = id du season 
     */

    public class AllocineSeriesBuilderSeasonsPage : AllocineSeriesPartBuilder
    {
        public AllocineSeriesBuilderSeasonsPage(IWebDriver driver, string url, Series series) : base(driver, url, series)
        {
        }

        public override void Build()
        {
            LoadPage();
            BuildEpisodes();
        }

        private void BuildEpisodes()
        {
            try
            {
                // By default the tab entries themselves are taken as seasons. This is replaced
                // below when an all-seasons page is found.
                var xPath = "//div[@id='col_main']//ul[@class='button_tabs']//li";

                var tabNodes =
                    PageResult.SelectNodes(
                        "//div[@id='col_main']//ul[@class='button_tabs']//li");

                if (tabNodes != null && tabNodes.Any())
                {
                    var lastNode =
                        PageResult.SelectNodes(
                            "//div[@id='col_main']//ul[@class='button_tabs']//li")
                            .LastOrDefault();

                    if (lastNode != null)
                    {
                        // Only the last tab is checked for the "Toutes les saisons" link.
                        var aNodeInTabNode = lastNode.Element("a");

                        if (aNodeInTabNode != null && aNodeInTabNode.InnerText.Contains("Toutes les saisons"))
                        {
                            var link = lastNode.Element("a").Attributes["href"];

                            if (link == null)
                                return;

                            xPath = "//div[@id='col_main']//ul[@class='list_img_side_content episodes_allSeason_list']//li//h2";

                            LoadPage("http://www.allocine.fr/" + link.Value);
                        }
                    }


                    // After the all-seasons page has been loaded, this query reads the season
                    // headings from that page.
                    var seasonsNode = PageResult.SelectNodes(xPath);

                    if(seasonsNode==null)
                        return;

                    // Reversing numbers the seasons from the end of the list: with entries A, B, C
                    // in page order, C gets position 1, B gets 2 and A gets 3. Indexes are
                    // assigned before entries are filtered, so a skipped entry leaves a gap in the
                    // positions.
                    seasonsNode
                        .Reverse()
                        .Select((o, i) => new {node = o, index = i}).ToList()
                        .ForEach(seasonPack =>
                        {
                            // Each season has its own catch, so one failing season doesn't stop
                            // the rest.
                            try
                            {
                                if (seasonPack.node.Element("a") == null)
                                    return;

                                var link = seasonPack.node.Element("a").Attributes["href"];

                                if (link == null)
                                    return;

                                if (!IsValidatedUrl(link.Value))
                                    return;

                                var allocineSeriesBuilderSeasonPage =
                                    new AllocineSeriesBuilderSeasonPage(Driver, "http://www.allocine.fr/" + link.Value,
                                        Series);
                                allocineSeriesBuilderSeasonPage.SetPostion(seasonPack.index+1);
                                allocineSeriesBuilderSeasonPage.Build();
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }
                        });
                }
                else
                {
                    // With no tabs, the current page is taken as the only season, at position 1.
                    var allocineSeriesBuilderSeasonPage = new AllocineSeriesBuilderSeasonPage(Driver, Url, Series);
                    allocineSeriesBuilderSeasonPage.SetPostion(1);
                    allocineSeriesBuilderSeasonPage.Build();       
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }


    }
   
}
