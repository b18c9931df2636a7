/*
 * Copies each stored person's photo onto the matching participants, matched by link, of every
 * stored film. InitData must run first: it keeps the persons that have a photo, and all films, in
 * fields, and Propage works only on those fields. Without InitData, Propage finds empty lists and
 * does nothing. A film is stored again only when at least one participant's photo changed.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Persons;
using Evrifen.Teamcity.Loggers;

namespace Common.Core.PhotoPropagers
{
    /// <summary>
    /// Puts each stored person's photo on that person's entries in every stored film.
    /// </summary>
    public class PersonPhotoOnFilmsPropager : IPersonPhotoOnFilmsPropager
    {
        private readonly IProviderLogger _logger;
        private List<Person> _persons = new List<Person>();
        private List<Cinema> _films = new List<Cinema>();

        public PersonPhotoOnFilmsPropager(IProviderLogger logger)
        {
            _logger = logger;
        }

        public void InitData()
        {
            _persons = MongoContext.Instance.PersonFactory.GetItems().Where(a => !string.IsNullOrEmpty(a.Photo)).ToList();
            _films = MongoContext.Instance.CinemaFactory.GetItems();
        }

        public void Propage()
        {
            // Persons without a link are left out because a null dictionary key would throw; when
            // several persons share a link, the first one read gives the photo.
            var photos = _persons.Where(a => a.Link != null).GroupBy(a => a.Link).ToDictionary(a => a.Key, a => a.First().Photo);
            foreach (var film in _films)
            {
                var changed = false;
                foreach (var participant in film.GetAllParticipants().Where(a => a.Link != null && photos.ContainsKey(a.Link) && a.Photo != photos[a.Link]))
                {
                    participant.Photo = photos[participant.Link];
                    changed = true;
                }

                if (!changed)
                    continue;

                _logger.Info($"photos propaged on {film.Name}");
                MongoContext.Instance.CinemaFactory.Update(film);
            }
        }
    }
}
