/*
 * An award edition for films, with the films and people it named.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Award
{
    public class AwardForFilm
    {
        public string Name { get; set; }
        public int EditionNumber { get; set; }
        public List<AwardForFilmItem> Items { get; set; } = new List<AwardForFilmItem>();
    }
}
