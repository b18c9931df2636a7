/*
 * One season of a series, with its episodes, people and videos; GetLink makes it an
 * IScriptedMedia.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ESeries
{
    public class Season : IScriptedMedia
    {
        public string Link { get; set; }
        public string Name { get; set; }
        public int Position { get; set; }
        public string Photo { get; set; }
        /// <summary>
        /// Defaults to Unknown when never set.
        /// </summary>
        public FilmStatus Status { get; set; }
        public DateTime ProductionDate { get; set; }
        public List<Episode> Episodes { get; set; } = new List<Episode>();
        /// <summary>
        /// Unlike Film, a season has no photos and no participant list; its people stay in separate
        /// lists by role.
        /// </summary>
        public List<Actor> Actors { get; set; } = new List<Actor>();
        public List<Director> Directors { get; set; } = new List<Director>();
        public List<Writer> Writers { get; set; } = new List<Writer>();
        public List<Producer> Producers { get; set; } = new List<Producer>();
        public List<Video> Videos { get; set; } = new List<Video>();

        public string GetLink()
        {
            return Link;
        }
    }
}
