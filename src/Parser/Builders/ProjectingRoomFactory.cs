/*
 * Merges one theater block from a showtimes page into a ProjectingDay. The room is found by name
 * among the day's rooms or created, then tagged from a downloaded list of theater tags and given
 * its address. Its formats and session times are merged by name and time, so parsing the same
 * block again adds no duplicates. The tag list is fetched in the constructor from a remote text
 * file, one tag per CR-LF line with empty lines dropped, so each factory instance makes a network
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using Common.FilesMapper;
using MoreLinq;


namespace CineBot.Parser.Builders
{
    public class ProjectingRoomFactory : EntityFactory
    {
        private readonly ProjectingDay _projectingDay;
        public ProjectingRoom Room { get; protected set; }
        private List<string> _roomTagsFile;
        public ProjectingRoomFactory(HtmlNode node, ProjectingDay projectingDay)
            : base(node)
        {
            var wc = new WebClient();
            _projectingDay = projectingDay;
            _roomTagsFile = wc.DownloadString("http://bot.service.example/Files/MovieTheaters.txt").Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList(); 
        }
        public override void Build()
        {
            var roomNameNode = Node.SelectSingleNode(".//div[contains(@class,'titlebar')]//h2[contains(@class,'title')]");
            if (roomNameNode == null) return;
            var name = roomNameNode.InnerText.InnerTextCleaner();
            Room = _projectingDay.Rooms.SingleOrDefault(a => a.Name == name) ?? new ProjectingRoom { Name = name };
            if (Room.Tags == null) Room.Tags = new List<string> ();
            // A tag applies when it is a substring of the room name; for example, the tag "Lux"
            // matches the room "Lux Centre".
            if (_roomTagsFile.Any(tag => Room.Name.Contains(tag))) {
                var tag = _roomTagsFile.Single(a => Room.Name.Contains(a));
                if (Room.Tags.All(a => a != tag))
                {
                    Room.Tags.Add(tag);
                }
            }
            var roomAddressNode = Node.SelectSingleNode(".//address[contains(@class,'address')]");
            // Without an address, the room's formats and sessions are not read.
            if (roomAddressNode == null) return;
            Room.Address = roomAddressNode.InnerText.InnerTextCleaner();
            var formatNodes = Node.SelectNodes(".//div[contains(@class,'showtimes')]//div[contains(@class,'show-item hred')]//div[contains(@class,'showtimes-info')]//div[contains(@class,'showtimes-format')]");
            if (formatNodes == null) return;
            formatNodes.ForEach(node =>
            {
                var formatNameNode = node.SelectSingleNode(".//div[contains(@class,'text')]");
                if (formatNameNode == null)
                {
                    formatNameNode = node.SelectSingleNode(".//div[contains(@class,'text')]//span");
                    if (formatNameNode == null) return;
                }
                // Strips React text markers such as "<!-- react-text: 12 -->" that can remain in
                // the cleaned text.
                var formatName = Regex.Replace(formatNameNode.InnerText.InnerTextCleaner(),"(<!-- react-text: [0-9]+ -->|<!-- \\/react-text -->)",string.Empty);
                var format = Room.Formats.SingleOrDefault(a => a.Name == formatName) ?? new ProjectingFormat { Name = formatName };
                var seancesNodes = node.SelectNodes(".//span[@class='hours-item-value']");
                if (seancesNodes == null) return;
                seancesNodes.ForEach(seanceNode =>
                {
                    var seance = new Seance { Time = seanceNode.InnerText.InnerTextCleaner() };
                    // The label "Réserver" is not a time and is skipped. A time already present in
                    // the format is not added again.
                    if (seance.Time != "Réserver" && format.Seances.All(a => a.Time != seance.Time))
                        format.Seances.Add(seance);
                });

                // A new format is added only after its sessions are filled; an existing format was
                // updated in place.
                if (Room.Formats.All(a => a.Name != format.Name)) Room.Formats.Add(format);
          

            });
        }
    }
}
