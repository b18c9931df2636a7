/*
 * A format a room shows a film in, with its seances.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Cinemas
{
    public class ProjectingFormat
    {
        public string Name { get; set; }
        public List<Seance> Seances { get; set; } = new List<Seance>();
    }
}
