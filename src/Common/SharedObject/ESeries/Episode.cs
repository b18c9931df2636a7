/*
 * One episode of a season, with its cast and photos; it has no producers, so its participants are
 * its actors, directors and writers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ESeries
{
    public class Episode : IEntityPersonPhotos
    {
        public string Link { get; set; }
        public string Name { get; set; }
        public int Position { get; set; }
        public string Synopsis { get; set; }
        public DateTime BroadcastDate { get; set; }
        public List<CategoryBase> Categories { get; set; } = new List<CategoryBase>();
        public List<Actor> Actors { get; set; } = new List<Actor>();
        public List<Director> Directors { get; set; } = new List<Director>();
        public List<Writer> Writers { get; set; } = new List<Writer>();
        public List<PhotoWithPersons> Photos { get; set; } = new List<PhotoWithPersons>();

        public IEnumerable<PersonBase> GetAllParticipants()
        {
            // Yields actors, then directors, then writers, lazily and keeping duplicates; a null
            // list adds nothing, and the Cast gives the sequence the PersonBase type the other
            // lists join.
            return (Actors ?? new List<Actor>()).Cast<PersonBase>().Concat(Directors ?? new List<Director>()).Concat(Writers ?? new List<Writer>());
        }
    }
}
