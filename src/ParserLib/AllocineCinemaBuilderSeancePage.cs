/*
 * Fills Cinema.ProjectingDays with a week of showing rooms for one film. Build derives a base path
 * from the seance URL, then for each town id in a fixed list builds that town's URL for today and
 * loads it. It collects rooms from every results page through
 * AllocineCinemaBuilderProjectingDayPage and merges them into one ProjectingDay, deduplicated by
 * name. That day is then copied onto the seven days starting today. Url and the local uri are
 * rewritten for every town, so they always reflect the last town page loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.BotService;
using CineBot.Parser.Builders;
using CineBot.Utilities;
using Common.SharedObject;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.ParserLib
{
    public class AllocineCinemaBuilderSeancePage : GenericBuilder
    {
        public Cinema Cinema;
        

        public AllocineCinemaBuilderSeancePage(IWebDriver driver, string url, Cinema cinema)
            : base(driver, url)
        {
            this.Cinema = cinema;
        }
        
        public override void Build()
        {
            // Both parts search inside the pagination nav, so the current page's span is counted
            // with the links.
            const string pagesPattern = "//nav[contains(@class,'pagination cf')]//a[contains(@class,'button')] | //nav[contains(@class,'pagination cf')]//span[contains(@class,'button')]";

            // This first load is not read for rooms; each town's page is loaded again inside the
            // loop.
            this.LoadPage();

            var uri = new Uri(Url);

            // Ids inserted after 'pres-de-' in each request, walked in list order. A repeated id
            // only repeats the fetch, because rooms are deduplicated by name afterwards.
            var townIds = new List<long>
            {
                121626,
                115755,
                113315,
                87914,
                96373,
                101187,
                112664,
                97612,
                96943,
                98024,
                116123,
                104010,
                107951,
                100691,
                119194,
                98857,
                102559,
                91241,
                95171,
                121648,
                121636,
                121616,
                121642,
                124348,
                122345,
                121622,
                121624,
                121612,
                121635,
                121574,
                121582,
                121580,
                121579,
                121602,
                121593,
                121603,
                121603,
                121573,
                121577,
                124345
            };


            /*Url: http://www.allocine.fr/seance/salle_cfind = 19543/pres-de-121626/date-2013-10-10
             Url: http://www.allocine.fr/seance/salle_cfind=19543/pres-de-121626/date-2013-10-10
             Url: http://www.allocine.fr/seance/salle_cfind=19543/pres-de-121626/date-2013-10-10
        */
            Cinema.ProjectingDays = new List<ProjectingDay>();
            // One day collects rooms from every town. ProjectingDays was just replaced by an empty
            // list, so any days the Cinema held before are dropped.
            var day = new ProjectingDay { Date = DateTime.Now.Date };
            townIds.ForEach(townid =>
                                {
                                    // Keeps the first two non-empty path segments. For the path
                                    // '/seance/salle_x/', the segments are '/', 'seance/' and
                                    // 'salle_x/', giving host + '/seance/salle_x/'. If the path
                                    // starts with a doubled slash, segment 1 is just '/' and
                                    // segments 2 and 3 are used instead. Because uri is rebuilt
                                    // from each new Url, later towns recompute the same baseurl
                                    // from the previous town's URL. A path with fewer segments
                                    // throws IndexOutOfRangeException out of Build.
                                    var baseurl = uri.Segments[1].Length > 1 ? 
                                        string.Format("{0}/{1}{2}", uri.Host, uri.Segments[1], uri.Segments[2]) :
                                        string.Format("{0}/{1}{2}", uri.Host, uri.Segments[2], uri.Segments[3]);
                                    // Url is assigned before LoadPage because LoadPage navigates
                                    // to this.Url.
                                    Url =
                                        string.Format(
                                            "http://{0}pres-de-{1}/date-{2:yyyy-MM-dd}",
                                            baseurl,
                                            townid,
                                            DateTime.Now.Date);
                                    uri = new Uri(Url);
                                    
                                    LoadPage();

                                    // Runs on the town page just loaded, before GetRooms moves the
                                    // shared driver to other pages.
                                    var pageNodes = this.PageResult.SelectNodes(pagesPattern);

                                    if (pageNodes == null)
                                    {
                                        // Without pagination there is a single page of results, so
                                        // rooms are read from the town URL itself.
                                        GetRooms(Url).ForEach(day.Rooms.Add); //at least there's a page
                                        Console.WriteLine(string.Format("pattern {0} doesn't match", pagesPattern));
                                        Console.WriteLine("GetRooms by url used");
                                        return;
                                    }

                                    // Each matched node, whether a link or the current-page span,
                                    // stands for one page, so page numbers run from 1 to the node
                                    // count. Three nodes fetch ?page=1, ?page=2 and ?page=3.
                                    pageNodes.Select((o, j) => new { o, index = j }).ForEach(
                                        a =>
                                        {
                                            string pageUrl =
                                                string.Format(
                                                    "http://{0}pres-de-{1}/date-{2:yyyy-MM-dd}/?page={3}",
                                                    baseurl,
                                                    townid,
                                                    DateTime.Now.Date,
                                                    a.index + 1);

                                            GetRooms(pageUrl).ForEach(day.Rooms.Add);
                                        });
                                });

            // DistinctBy keeps the first room seen for each name, so a room found under several
            // towns appears once.
            day.Rooms = day.Rooms.DistinctBy(a => a.Name).ToList(); //distinct room on their name
            
            // Seven days, from today through today plus six, all with the same rooms.
            for (int i = 0; i < 7; i++)
            {
                try
                {
                    var date = DateTime.Now.AddDays(i).Date;
                    // Adding day itself would put one object into the list seven times, ending
                    // with the last Date set; the clone gives each entry its own Date.
                    var dayTemp = day.DeepClone();
                    dayTemp.Date = date;

                    Cinema.ProjectingDays.Add(dayTemp);
                }
                catch (Exception ex)
                {
                    // A failure here loses only that day; the remaining days are still added.
                    Console.Write(string.Format("********* error {0}", ex));
                }
            }
            // Keeps the first entry for each calendar date.
            Cinema.ProjectingDays = Cinema.ProjectingDays.DistinctBy(a=>a.Date.Date).ToList();
            
        }

        /// <summary>
        /// Loads the page at url with a new AllocineCinemaBuilderProjectingDayPage on the shared
        /// driver and returns its rooms. Any exception is logged and yields an empty list, so one
        /// bad page only drops its own rooms.
        /// </summary>
        List<ProjectingRoom> GetRooms(string url)
        {
            try
            {
                var builder = new AllocineCinemaBuilderProjectingDayPage(Driver, url);
                builder.Build();
                return builder.ProjectingDay.Rooms;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return new List<ProjectingRoom>();
        }
    }
}
