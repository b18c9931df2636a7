/*
 * Parses one seance listing page into the rooms of a ProjectingDay. For each theater block, Build
 * lets ProjectingRoomFactory build the room, records its name in RoomsParsed, strips React comment
 * markers from the address, and geocodes the room with the Google Geocode API when the store has
 * no room of that name. The room then replaces the day's room of the same name, or is appended and
 * saved to the store if it has coordinates. Several pages can share one ProjectingDay, so rooms
 * gathered earlier are updated in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using CineBot.Parser.Builders.EntityFactories.Cinemas;
using Common.Datas;
using Common.SharedObject.Cinemas;
using GoogleApiLib.Geocode;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using Utility = Evrifen.Service.Utilities.Utility;

namespace CineBot.Parser.Builders.AllocineCineBuilders.Seances
{
    public class AllocineCinemaBuilderProjectingDayPage : GenericBuilder
    {
        public ProjectingDay ProjectingDay { get; }
        /// <summary>
        /// RoomsParsed keeps each room name at most once. The seance page builder uses it to decide
        /// which rooms of the shared day were seen in the current run.
        /// </summary>
        public List<string> RoomsParsed { get; set; } = new List<string>();

        public AllocineCinemaBuilderProjectingDayPage(IWebDriver driver, string url, ProjectingDay projectingDay) : base(driver, url)
        {
            ProjectingDay = projectingDay;
        }

        public override void Build()
        {
            LoadPage();
            const string roomsPattern = "//div[contains(@class,'theater hred')]";
            HtmlNodeCollection roomsNode = PageResult.SelectNodes(roomsPattern);
            if (roomsNode == null)
            {
                Logger.Info($"pattern {roomsPattern} doesn't match");
                return;
            }
            roomsNode.ForEach(node =>
            {

                var roomFactory = new ProjectingRoomFactory(node, ProjectingDay);
                roomFactory.Build();
                if (RoomsParsed.All(a => a != roomFactory.Room.Name))
                {
                    RoomsParsed.Add(roomFactory.Room.Name);
                }

                // Removes React text markers embedded in the address HTML so the geocoder and the
                // store get only the plain address.
                roomFactory.Room.Address = Regex.Replace(roomFactory.Room.Address, @"(<!-- react-text: [0-9]+ -->|<!-- \/react-text -->)", string.Empty);
                // Rooms already in the store are not geocoded here, so their Lat and Long are
                // whatever the factory set.
                if (MongoContext.Instance.ProjectionRoom.GetRoom(roomFactory.Room.Name) == null)
                {
                    var apiLib = new GoogleGeocodeApi(roomFactory.Room.Address);
                    apiLib.SetLocation();
                    if (apiLib.Location != null)
                    {
                        // Invariant culture keeps a dot as the decimal separator, whatever the
                        // machine's locale.
                        roomFactory.Room.Long = apiLib.Location.lng.ToString(CultureInfo.InvariantCulture);
                        roomFactory.Room.Lat = apiLib.Location.lat.ToString(CultureInfo.InvariantCulture);
                    }
                }

                // A room already in this day is overwritten with the new parse and the lambda
                // returns, so that branch never saves to the store.
                if (ProjectingDay.Rooms.Any(a => a.Name == roomFactory.Room.Name))
                {
                    int index = ProjectingDay.Rooms.Select(a => a.Name).ToList().IndexOf(roomFactory.Room.Name);
                    if (index != -1)
                    {
                        ProjectingDay.Rooms[index] = roomFactory.Room;
                    }
                    return;
                }
                ProjectingDay.Rooms.Add(roomFactory.Room);
                // Only rooms appended for the first time and carrying both coordinates are added
                // to the store.
                if (Utility.IsNullOrEmpty(roomFactory.Room.Lat) == false && Utility.IsNullOrEmpty(roomFactory.Room.Long) == false)
                {
                    MongoContext.Instance.ProjectionRoom.AddProjectionRoom(roomFactory.Room);
                }
            });
        }
    }
}
