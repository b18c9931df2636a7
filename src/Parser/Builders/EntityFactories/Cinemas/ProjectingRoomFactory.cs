/*
 * Builds or refreshes one ProjectingRoom of a projecting day from a theater's showtimes block. It
 * reuses the day's room of the same name, adds at most one tag from a downloaded tag list and sets
 * the address. It then merges each listed format and its seance times into the room. Seen seances
 * are stamped with the current time. Afterwards, seances older than two hours are dropped, as are
 * formats absent from the page or left with no recent seances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;

namespace CineBot.Parser.Builders.EntityFactories.Cinemas
{
    public class ProjectingRoomFactory : EntityBuilder
    {
        public ProjectingRoom Room { get; protected set; }

        private readonly ProjectingDay _projectingDay;
        private readonly List<string> _roomTagsFile;

        /// <summary>
        /// The tag list is fetched once for each factory, with one tag on each CRLF-separated line;
        /// empty lines are skipped.
        /// </summary>
        public ProjectingRoomFactory (HtmlNode node, ProjectingDay projectingDay) : base(node)
        {
            WebClient wc = new WebClient ();
            this._projectingDay = projectingDay;
            // Lines are split on CRLF only, so a file with bare LF line endings yields a single
            // entry.
            this._roomTagsFile = wc.DownloadString ("http://bot.service.example/Files/MovieTheaters.txt").Split (new [] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries).ToList ();
        }

        public override void Build ()
        {
            // Nom de la salle
            var projectingRoomNode = this.Node.SelectSingleNode (".//div[contains(@class,'titlebar')]//h2[contains(@class,'title')]");
            if (projectingRoomNode == null)
            {
                return;
            }
            var projectingRoomName = projectingRoomNode.InnerText.InnerTextCleaner ();
            // Reusing the existing room keeps its formats and seances from earlier runs. A newly
            // created room is exposed only through Room and is not added to the day here.
            this.Room = this._projectingDay.Rooms.SingleOrDefault (a => a.Name == projectingRoomName) ??
                   new ProjectingRoom { Name = projectingRoomName };

            if (this.Room.Tags == null)
            {
                this.Room.Tags = new List<string> ();
            }

            if (this._roomTagsFile.Any (tag => this.Room.Name.Contains (tag)))
            {
                // The Any check above guarantees at least one match. Single throws if more than
                // one tag is contained in the name. With tags IMAX and Dolby, "Salle 1 IMAX" gets
                // "IMAX".
                var tagName = this._roomTagsFile.Single (a => this.Room.Name.Contains (a));
                if (this.Room.Tags.All (a => a != tagName))
                {
                    this.Room.Tags.Add (tagName);
                }
            }

            var projectingRoomAddressNode = this.Node.SelectSingleNode (".//address[contains(@class,'address')]");

            // Without an address the build stops before formats are read, so the room's formats
            // and seances keep their earlier state and are not pruned.
            if(projectingRoomAddressNode == null)
            {
                return;
            }
            this.Room.Address = projectingRoomAddressNode.InnerText.InnerTextCleaner ();

            var formats = this.Node.SelectNodes (".//div[contains(@class,'showtimes')]//div[contains(@class,'show-item hred')]//div[contains(@class,'showtimes-info')]//div[contains(@class,'showtimes-format')]");

            // Collects every format name seen in this pass. The final RemoveAll drops formats
            // whose names are not listed here.
            List<string> allformats = new List<string>();

            formats?.ForEach (node =>
            {
                var nodeFormatName = node.SelectSingleNode (".//div[contains(@class,'text')]");
                if (nodeFormatName == null)
                {
                    nodeFormatName = node.SelectSingleNode (".//div[contains(@class,'text')]//span");
                    if (nodeFormatName == null)
                    {
                        return;
                    }
                }
                // Strips React comment markers, so "<!-- react-text: 12 -->VF<!-- /react-text -->"
                // becomes "VF".
                var formatName = Regex.Replace (nodeFormatName.InnerText.InnerTextCleaner (), "(<!-- react-text: [0-9]+ -->|<!-- /react-text -->)", string.Empty);

                if (allformats.All (a => a != formatName))
                {
                    allformats.Add (formatName);
                }

                // An existing format of the same name is reused so its earlier seances can be
                // matched and re-stamped.
                var format = this.Room.Formats.SingleOrDefault (a => a.Name == formatName) ??
                           new ProjectingFormat { Name = formatName };

                var seances = node.SelectNodes (".//span[@class='hours-item-value']");

                // A format without seances is neither added nor replaced in this pass. Its name is
                // already in allformats, so an existing one survives only while its seances are
                // recent.
                if(seances == null)
                {
                    return;
                }

                seances.ForEach (seanceNode =>
                {
                    var seance = new Seance() 
                    { 
                        Time = seanceNode.InnerText.InnerTextCleaner (),
                        DateRecorded = DateTime.Now
                    };

                    // "Réserver" is a booking label, not a time, and a time already recorded gets
                    // this run's DateRecorded.
                    if (seance.Time != "Réserver" && format.Seances.All (a => a.Time != seance.Time))
                    {
                        format.Seances.Add (seance);
                    } 
                    else
                    {
                        format.Seances.Where (a => a.Time == seance.Time).ForEach (a => a.DateRecorded = seance.DateRecorded);
                    }
                });

                // Seances without a TotalPlaceNumber take TotalPlaceNumber and Link from the first
                // seance that has a GlobalSeatNumber. The Any check makes that seance non-null.
                if (format.Seances.Any (a => a.GlobalSeatNumber.HasValue))
                {
                    var seanceToDuplicate =
                        format.Seances.FirstOrDefault (a => a.GlobalSeatNumber.HasValue);

                    if (seanceToDuplicate != null)
                        format.Seances.Where (a => !a.TotalPlaceNumber.HasValue).ForEach (seance =>
                        {
                            seance.TotalPlaceNumber = seanceToDuplicate.TotalPlaceNumber;
                            seance.Link = seanceToDuplicate.Link;
                        });
                }
                // Seances seen in this pass were just stamped and are kept. Any not re-seen within
                // two hours of their last stamp are removed.
                format.Seances = format.Seances.Where (a => StillLongerValid (a.DateRecorded)).ToList ();

                // Si la liste de formats ne contient pas le format, on l'ajoute.
                // Sinon on remplace l'ancien format par le nouveau.
                if (Room.Formats.All (a => a.Name != format.Name))
                {
                    Room.Formats.Add (format);
                }
                else
                {
                    // Replaces the stored format at the position of its name, keeping the list
                    // order.
                    var i = Room.Formats.Select (a => a.Name).ToList ().IndexOf (format.Name);
                    if (i != -1)
                    {
                        Room.Formats[i] = format;
                    }
                }
            });

            // All is true on an empty list, so a format with no seances left is removed as well.
            Room.Formats.RemoveAll (a => allformats.All (b => a.Name != b) || a.Seances.All (b => !StillLongerValid(b.DateRecorded)));
        }

        /// <summary>
        /// A null date counts as expired. A date 90 minutes old gives 1.5 hours and is kept;
        /// exactly 2 hours is not.
        /// </summary>
        private static bool StillLongerValid (DateTime? date)
        {
            return date != null && (DateTime.Now - date.Value).TotalHours < 2;
        }
    }
}
