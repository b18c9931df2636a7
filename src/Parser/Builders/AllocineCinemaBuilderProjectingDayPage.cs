/*
 * Scrapes one showtimes page into ProjectingDay. Each theater block on the page is turned into a
 * room by ProjectingRoomFactory, rooms whose name is already present are dropped, and React text
 * markers are stripped from the address. Rooms not yet stored in MongoDB under their name are
 * geocoded through the Google API. Any room that ends with both coordinates is saved back to
 * MongoDB, and the property is filled only by Build.
 */
using Common.SharedObject.Cinemas;
using CineBot.Parser.Builders.EntityFactories.Cinemas;
using GoogleApiLib.Geocode;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using System;
using System.Globalization;
using System.Linq;
using Common.Datas;
using CineBot.Parser.Builders.EntityFactories;
using Evrifen.Service.Utilities;

namespace CineBot.Parser.Builders
{
    public class AllocineCinemaBuilderProjectingDayPage : GenericBuilder
    {
        /// <summary>
        /// Starts empty from the constructor, and Build only appends to it, so a second Build call
        /// keeps the earlier rooms and skips names already there.
        /// </summary>
        public ProjectingDay ProjectingDay { get; private set; }

        public AllocineCinemaBuilderProjectingDayPage(IWebDriver driver, string url)
            : base(driver, url)
        {
            ProjectingDay = new ProjectingDay();
        }

        public override void Build()
        {
            LoadPage();

            const string select = "//div[contains(@class,'theater hred')]";
            var pageNodes = PageResult.SelectNodes(select);

            if (pageNodes == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", select));
                return;
            }

            pageNodes.ForEach(pageNode =>
            {
                var factory = new ProjectingRoomFactory(pageNode, ProjectingDay);
                factory.Build();

                // A name already in Rooms ends this block early, so the first block with a given
                // name wins and later ones are neither geocoded nor saved.
                if (ProjectingDay.Rooms.Any(a => a.Name == factory.Room.Name))
                    return;

                // Removes React comment markers, e.g. "12 rue X<!-- react-text: 45 --> Paris"
                // becomes "12 rue X Paris".
                factory.Room.Address = System.Text.RegularExpressions.Regex.Replace(factory.Room.Address, "(<!-- react-text: [0-9]+ -->|<!-- \\/react-text -->)", string.Empty);

                var roomModel = MongoContext.Instance.ProjectionRoom.GetRoom(factory.Room.Name);

                // Geocoding runs only for rooms unknown to the store; a known room keeps whatever
                // Lat and Long the factory set.
                if (roomModel == null)
                {
                    var geoLocation = new GoogleGeocodeApi(factory.Room.Address);
                    geoLocation.SetLocation();

                    if (geoLocation.Location != null)
                    {
                        // Invariant culture keeps a dot as the decimal separator, so a latitude of
                        // 48.85 is never written as 48,85.
                        factory.Room.Long = geoLocation.Location.lng.ToString(CultureInfo.InvariantCulture);
                        factory.Room.Lat = geoLocation.Location.lat.ToString(CultureInfo.InvariantCulture);
                    }
                }

                ProjectingDay.Rooms.Add(factory.Room);

                // The room stays in Rooms either way, but only a room with both coordinates is
                // persisted.
                if(!Utility.IsNullOrEmpty(factory.Room.Lat) && !Utility.IsNullOrEmpty(factory.Room.Long))
                    MongoContext.Instance.ProjectionRoom.AddProjectionRoom(factory.Room);
            });
        }
    }
}
