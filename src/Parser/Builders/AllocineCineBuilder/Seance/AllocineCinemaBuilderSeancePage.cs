/*
 * Gathers the rooms showing a film today across a fixed list of town ids and copies them onto the
 * Cinema as seven days of projections starting today. For each town, Build makes a dated URL from
 * the page URL, loads it, and passes each result page to an AllocineCinemaBuilderProjectingDayPage
 * through GetRooms, pooling all rooms into one ProjectingDay. Rooms are made unique by name before
 * the day is cloned for each date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilder.Seance
{
    public class AllocineCinemaBuilderSeancePage : GenericBuilder
    {
        public Cinema Cinema;

        public AllocineCinemaBuilderSeancePage(IWebDriver driver, string url, Cinema cinema) : base(driver, url)
        {
            Cinema = cinema;
        }

        public override void Build()
        {
            LoadPage();

            var uri = new Uri(Url);

            //Paris
            var townIds = new List<long>()
            {
                121627,//1er
                121626,//3e
                115755,//4e
                113315,//5e 
                87914,//6e
                96373,//7e
                101187,//8e
                112664,//9e
                97612,//10e
                96943,//11e
                98024,//12e
                116123,//13e
                104010,//14e
                107951,//15e
                100691,//16e
                119194,//17e
                98857,//18e
                102559,//19e
                91241,//20e
                95171,//0ut

                //iles de france
                121648,//77
                121636,//78
                121616,//91
                121642,//92
                124348,//93
                122345,//94
                121622,//95
                121624 ,//96
                121612,//97
                121635,//98

                //paca
                121574,//04 
                121582,//05
                121580,//06
                121579,//13
                121602,//83
                121593,//84

                //provence
                121603,//60
                121603,//11
                121573,//30
                121577,//34
                              
                //tout la france
                124345//ST LO	 
            };

            // ProjectingDays is replaced, not appended to, on each Build; every town's rooms go
            // into this single day.
            Cinema.ProjectingDays = new List<ProjectingDay>();
            var day = new ProjectingDay {Date = DateTime.Now.Date};

            townIds.ForEach(townid =>
            {
                var baseurl = uri.Segments[1].Length > 1 ? $"{uri.Host}/{uri.Segments[1]}{uri.Segments[2]}" : $"{uri.Host}/{uri.Segments[2]}{uri.Segments[3]}";

                Url = $"http://{baseurl}pres-de-{townid}/date-{DateTime.Now.Date:yyyy-MM-dd}";

                uri = new Uri(Url);

                LoadPage();

                var pageNodes =
                    PageResult.SelectNodes(
                        "//nav[contains(@class,'pagination cf')]//a[contains(@class,'button')] | span[contains(@class,'button')]");

                // Without pagination buttons, the town's single page is read; GetRooms returns
                // null on failure, which ?. turns into adding nothing.
                if (pageNodes == null)
                {
                    GetRooms(Url)?.ForEach(day.Rooms.Add);
                    Logger.Warning("pattern //nav[contains(@class,'pagination cf')]//a[contains(@class,'button')] | span[contains(@class,'button')] doesn't match");
                    Logger.Warning("GetRooms by url used");

                    if (!day.Rooms.Any())
                        Logger.Info("no rooms detected");

                    return;
                }

                // One request per matched pagination button, numbered from 1, e.g. three buttons
                // give page=1, page=2 and page=3.
                pageNodes.Select((o, i) => new {i, o}).ForEach(a =>
                {
                    var pattern = "http://{0}pres-de-{1}/date-{2:yyyy-MM-dd}/?page={3}";
                    var url = string.Format(pattern, baseurl, townid, DateTime.Now.Date, a.i + 1);

                    GetRooms(url)?.ForEach(day.Rooms.Add);
                });
            });

            // Keeps the first room of each name, so a room found under several towns or pages
            // counts once.
            day.Rooms = day.Rooms.DistinctBy(a => a.Name).ToList();

            for (var i = 0; i < 7; i++)
            {
                try
                {
                    var date = DateTime.Now.AddDays(i).Date;

                    // Each date gets its own clone of the pooled day; a failure here skips only
                    // that date.
                    var clone = day.DeepClone();
                    clone.Date = date;
                    Cinema.ProjectingDays.Add(clone);
                }
                catch (Exception exception)
                {
                    Logger.Error($"********* error {exception}");
                }
            }

            // Keeps one day per calendar date.
            Cinema.ProjectingDays = Cinema.ProjectingDays.DistinctBy(a => a.Date.Date).ToList();
        }

        /// <summary>
        /// Runs a day-page builder on the same driver and returns its rooms, or returns null after
        /// logging if building fails.
        /// </summary>
        private List<ProjectingRoom> GetRooms(string url)
        {
            AllocineCinemaBuilderProjectingDayPage builder;

            try
            {
                builder = new AllocineCinemaBuilderProjectingDayPage(Driver, url);
                builder.Build();

                return builder.ProjectingDay.Rooms;
            }
            catch (Exception exception)
            {
                Logger.Error(exception.ToString());
            }

            return null;
        }
    }
}
