/*
 * A room showing a film on one day, with its place, tags and formats.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Cinemas
{
    public class ProjectingRoom
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Coordinates are kept as text and are not parsed here.
        /// </summary>
        public string Lat { get; set; }
        public string Long { get; set; }
        public List<string> Tags { get; set; } = new List<string>();
        public List<ProjectingFormat> Formats { get; set; } = new List<ProjectingFormat>();
    }
}
