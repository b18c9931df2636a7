/*
 * A film as stored for the cinema listings: its details, notes, awards, Vod entries and showings,
 * on top of what Film shares with series. Showings nest as day, then room, then format, then
 * seance, and IsActuallyProjected reads the days to tell whether the film still shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Award;
using Common.SharedObject.Critics;
using Common.SharedObject;

namespace Common.SharedObject.Cinemas
{
    public class Cinema : Film
    {
        public string Nationality { get; set; }
        public string Synopsis { get; set; }
        public List<string> ExtraNames { get; set; } = new List<string>();
        public List<string> Tags { get; set; } = new List<string>();
        public List<CategoryBase> Categories { get; set; } = new List<CategoryBase>();
        public DateTime ReleaseDate { get; set; }
        public DateTime? ParsedDate { get; set; }
        public DateTime CriticsParseDate { get; set; }
        public double PressNote { get; set; }
        public double SpectatorNote { get; set; }
        public int SeanceNumber { get; set; }
        public bool AreadyParsed { get; set; }
        /// <summary>
        /// Awards and Vods get no initial list, unlike the other lists, so they can be null.
        /// </summary>
        public List<AwardForFilm> Awards { get; set; }
        public List<Vod> Vods { get; set; }
        public List<ProjectingDay> ProjectingDays { get; set; } = new List<ProjectingDay>();
        public CriticsFromComments CriticsFromComments { get; set; }
        public SpectatorCritics SpectatorCritics { get; set; }
        public LocalCritics LocalCritics { get; set; } = new LocalCritics();

        /// <summary>
        /// A film is showing while a day of its showings is today or later.
        /// </summary>
        public bool IsActuallyProjected()
        {
            // Compares calendar days in local time, so a showing earlier today still counts; a
            // null or empty list gives false.
            return ProjectingDays != null && ProjectingDays.Any(a => a.Date.Date >= DateTime.Now.Date);
        }
    }
}
