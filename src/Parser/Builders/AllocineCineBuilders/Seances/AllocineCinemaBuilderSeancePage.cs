/*
 * Fills a cinema's projecting days with the rooms that show it. Build drops days before yesterday,
 * picks a working day, then for each listed town id loads the listing URL
 * "pres-de-{id}/date-{today}" and every pagination page, so that
 * AllocineCinemaBuilderProjectingDayPage adds the rooms to that one working day. The gathered
 * rooms are then narrowed and copied or merged into the entries for today and the six following
 * days, and duplicate dates are removed at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilders.Seances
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
            // uri is reassigned on each town, so the base path is always rebuilt from the current
            // URL.
            var uri = new Uri(Url);
            // Each id is inserted after "pres-de-" in the listing URL, and the towns are visited
            // in list order.
            var townList = new List<long>
            {
                121627,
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

            // Keeps days from yesterday onward and drops all older entries.
            Func<DateTime, bool> checkIfValidate =
                s => s.Date >= (DateTime.Now.Date.AddDays(-1));
            Cinema.ProjectingDays = Cinema.ProjectingDays.Where(a => checkIfValidate(a.Date)).ToList();


            // Reuses yesterday's entry as the working day if there is exactly one, and
            // SingleOrDefault throws if there are several. Otherwise it starts an empty day dated
            // today. The working day is only a template, and the dates written below come from the
            // loop.
            ProjectingDay projectingDay = Cinema.ProjectingDays.SingleOrDefault(a => a.Date == DateTime.Now.Date.AddDays(-1)) ??
                                          new ProjectingDay { Date = DateTime.Now.Date };
            var allRoomsParsed = new List<string>();

            townList.ForEach(townid =>
            {
                string baseurl = uri.Segments[1].Length > 1
                    ? $"{uri.Host}/{uri.Segments[1]}{uri.Segments[2]}"
                    : $"{uri.Host}/{uri.Segments[2]}{uri.Segments[3]}";
                Url = $"http://{baseurl}pres-de-{townid}/date-{DateTime.Now.Date:yyyy-MM-dd}";
                uri = new Uri(Url);
                LoadPage();
                Logger.Info($"parse seance for town: {townid}");
                const string pageNumberPattern = @"//nav[contains(@class,'pagination cf')]//a[contains(@class,'button')] | //nav[contains(@class,'pagination cf')]//span[contains(@class,'button')]";
                HtmlNodeCollection pageNodes = PageResult.SelectNodes(pageNumberPattern);
                // Without pagination the single listing URL is parsed. The return below only ends
                // this town's iteration.
                if (pageNodes == null)
                {
                    allRoomsParsed.AddRange(SetRooms(Url, projectingDay));
                    Logger.Warning($"pattern {pageNumberPattern} doesn't match");
                    Logger.Warning($"GetRooms by url used");
                    if (projectingDay.Rooms.Any() == false)
                    {
                        Logger.Info("no rooms detected");
                        return;
                    }
                }
                else
                {
                    // Each pagination node stands for one page, so n nodes request page=1 through
                    // page=n.
                    pageNodes.Select((o, j) => new { index = j, node = o }).ForEach(a =>
                    {
                        string pageUrl = $"http://{baseurl}pres-de-{townid}/date-{DateTime.Now.Date:yyyy-MM-dd}/?page={a.index + 1}";
                        allRoomsParsed.AddRange(SetRooms(pageUrl, projectingDay));
                    });
                }            
            });
            allRoomsParsed = allRoomsParsed.DistinctBy(a => a).ToList();
            // Keeps only rooms seen in this run that have at least one format, one per name. Rooms
            // left over from yesterday's template and not found again are removed.
            projectingDay.Rooms = projectingDay.Rooms.Where(a => allRoomsParsed.Any(b => a.Name == b) && a.Formats.Any()).DistinctBy(a => a.Name).ToList();
            // Covers today and the next six days. Each day runs in its own try/catch, so one
            // failing date does not stop the others.
            for (int i = 0; i < 7; i++)
            {
                try
                {
                    DateTime localDate = DateTime.Now.AddDays(i).Date;
                    if (Cinema.ProjectingDays.All(a => a.Date.Date != localDate.Date))
                    {
                        // Missing dates get a deep clone, so each new day owns its rooms instead
                        // of sharing the template's objects.
                        var newProjectingDay = Utility.DeepClone(projectingDay);
                        newProjectingDay.Date = localDate;
                        Cinema.ProjectingDays.Add(newProjectingDay);
                    }
                    else
                    {
                        // Looks up the entry of the loop date, and throws if several match; the
                        // catch then skips that day.
                        var existingDay = Cinema.ProjectingDays.Single(a => a.Date.Date == localDate.Date);
                        foreach (var room in projectingDay.Rooms)
                        {
                            var existingRoom = existingDay.Rooms.SingleOrDefault(a => a.Name == room.Name);
                            if (existingRoom == null)
                            {
                                existingDay.Rooms.Add(room);
                                continue;
                            }
                            // An existing room keeps only the formats whose names appear in the
                            // fresh parse. New formats are not added to it.
                            existingRoom.Formats = existingRoom.Formats.Where(a => room.Formats.Any(b => b.Name == a.Name)).ToList();
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error($"********* error {e}");
                }
            }

            // Removes any duplicate dates, keeping the first entry for each.
            Cinema.ProjectingDays = Cinema.ProjectingDays.DistinctBy(a => a.Date.Date).ToList();
        }

        /// <summary>
        /// Wraps the page builder so that a failing page is logged and gives no names instead of
        /// stopping the town loop. The rooms themselves go into projectingDay as a side effect.
        /// </summary>
        private IEnumerable<string> SetRooms(string url, ProjectingDay projectingDay)
        {
            try
            {
                var projectingDayPage = new AllocineCinemaBuilderProjectingDayPage(Driver, url, projectingDay);
                projectingDayPage.Build();
                return projectingDayPage.RoomsParsed;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }
            return Enumerable.Empty<string>();
        }
    }
}
