/*
 * A data holder for one critic: the film's link, date, comment text, two note values and an
 * opinion, with a sentences list that starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Common.SharedObject.Critics
{
    /// <summary>
    /// One critic of a film by a commentator.
    /// </summary>
    public class EntityCritics
    {
        public string MovieLink { get; set; }
        public DateTime Date { get; set; }
        public string Comment { get; set; }
        public double Note { get; set; }
        public double NoteBase { get; set; }
        public MovieOpinionEnum Opinion { get; set; }
        public List<string> Sentences { get; set; } = new List<string>();
    }
}
