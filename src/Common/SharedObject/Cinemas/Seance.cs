/*
 * One showing: its time as text, its link and when it was recorded.
 */
using System;

namespace Common.SharedObject.Cinemas
{
    public class Seance
    {
        public string Time { get; set; }
        public string Link { get; set; }
        public DateTime DateRecorded { get; set; }
        /// <summary>
        /// Both seat counts are null when never set.
        /// </summary>
        public int? GlobalSeatNumber { get; set; }
        public int? TotalPlaceNumber { get; set; }
    }
}
