/*
 * One day of a film's showings, split by room.
 */
using System;
using System.Collections.Generic;

namespace Common.SharedObject.Cinemas
{
    public class ProjectingDay
    {
        public DateTime Date { get; set; }
        public List<ProjectingRoom> Rooms { get; set; } = new List<ProjectingRoom>();
    }
}
