/*
 * Gives films and series their link, name, people by role, photos and videos, and serves both
 * IScriptedMedia and IEntityPersonPhotos through GetLink and GetAllParticipants.
 */
using System.Collections.Generic;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject
{
    /// <summary>
    /// What films and series share: their people, photos and videos.
    /// </summary>
    public abstract class Film : IScriptedMedia, IEntityPersonPhotos
    {
        public string Id { get; set; }
        public string Link { get; set; }
        public string Name { get; set; }
        public string Photo { get; set; }
        public List<Actor> Actors { get; set; } = new List<Actor>();
        public List<Director> Directors { get; set; } = new List<Director>();
        public List<Producer> Producers { get; set; } = new List<Producer>();
        public List<Writer> Writers { get; set; } = new List<Writer>();
        public List<PhotoWithPersons> Photos { get; set; } = new List<PhotoWithPersons>();
        public List<Video> Videos { get; set; } = new List<Video>();

        public string GetLink()
        {
            return Link;
        }

        public string GetName()
        {
            return Name;
        }

        /// <summary>
        /// Builds a new list on each call, actors then directors, producers and writers, skipping
        /// null lists and keeping duplicates, so callers can change it without touching the film.
        /// </summary>
        public virtual List<PersonBase> GetAllParticipants()
        {
            var participants = new List<PersonBase>();
            participants.AddRange(Actors ?? new List<Actor>());
            participants.AddRange(Directors ?? new List<Director>());
            participants.AddRange(Producers ?? new List<Producer>());
            participants.AddRange(Writers ?? new List<Writer>());
            return participants;
        }

        /// <summary>
        /// The interface wants IEnumerable, which the List-returning method cannot implement
        /// directly, so this forwards to it, and an override is used here too.
        /// </summary>
        IEnumerable<PersonBase> IEntityPersonPhotos.GetAllParticipants()
        {
            return GetAllParticipants();
        }
    }
}
