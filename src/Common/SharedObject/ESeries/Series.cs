/*
 * A series, adding to Film its seasons, creators, channels, awards, status and notes.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.Award;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ESeries
{
    public class Series : Film
    {
        public string Nationality { get; set; }
        public string Synopsis { get; set; }
        public string Format { get; set; }
        public int ProductionYear { get; set; }
        /// <summary>
        /// Defaults to Unknown when never set.
        /// </summary>
        public FilmStatus Status { get; set; }
        public DateTime? ParsedDate { get; set; }
        public double PressNote { get; set; }
        public double SpectatorNote { get; set; }
        public List<CategoryBase> Categories { get; set; } = new List<CategoryBase>();
        /// <summary>
        /// Film's GetAllParticipants does not include creators, and Series does not override it, so
        /// creators are left out of the participants.
        /// </summary>
        public List<Creator> Creators { get; set; } = new List<Creator>();
        public List<Season> Seasons { get; set; } = new List<Season>();
        public List<Channel> Channels { get; set; } = new List<Channel>();
        public List<AwardForFilm> Awards { get; set; } = new List<AwardForFilm>();
    }
}
