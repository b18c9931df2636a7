/*
 * Copies one person's photo, matched by link, onto their entries in the films given at
 * construction and onto the movie roles of the conversations whose ids are listed. A film or
 * conversation is stored only when one of its entries changed. Films are stored through the cinema
 * or series collection according to their runtime type, so a film of any other type is changed in
 * memory but not stored.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;

namespace Common.Core.PhotoPropagers
{
    /// <summary>
    /// Puts a person's photo on that person's entries in the given films and in the roles of the
    /// given users' conversations, and stores what changed.
    /// </summary>
    public class PersonProfilPhotoPropager : IPersonProfilPhotoPropager
    {
        private readonly List<string> _userIds;
        private readonly List<Film> _films;

        public PersonProfilPhotoPropager(List<string> userIds, List<Film> films)
        {
            _userIds = userIds;
            _films = films;
        }

        public void Propage(Person person)
        {
            // Without a photo there is nothing to copy, and without a link nothing can be matched,
            // so the person changes nothing.
            if (string.IsNullOrEmpty(person.Photo) || string.IsNullOrEmpty(person.Link))
                return;

            foreach (var film in _films)
            {
                var entries = film.GetAllParticipants().Where(a => a.Link == person.Link && a.Photo != person.Photo).ToList();
                if (!entries.Any())
                    continue;

                entries.ForEach(a => a.Photo = person.Photo);
                if (film is Cinema cinema)
                    MongoContext.Instance.CinemaFactory.Update(cinema);
                else if (film is Series series)
                    MongoContext.Instance.SeriesFactory.Update(series);
            }

            // Every stored conversation is read and only those whose id is listed are kept, so a
            // listed id with no stored conversation is simply ignored.
            foreach (var user in MongoContext.Instance.UserConversationFactory.GetItems().Where(a => _userIds.Contains(a.Id)))
            {
                // A conversation without movies counts as having no roles, and roles without a
                // person are skipped.
                var roles = (user.Movies?.Elements ?? new List<ConversationMovie>()).SelectMany(a => a.GetRoles())
                    .Where(a => a.Person != null && a.Person.Link == person.Link && a.Person.Photo != person.Photo).ToList();
                if (!roles.Any())
                    continue;

                roles.ForEach(a => a.Person.Photo = person.Photo);
                MongoContext.Instance.UserConversationFactory.Update(user);
            }
        }
    }
}
