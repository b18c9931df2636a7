/*
 * Fills in missing person ids on a film's participants. Complete(film) looks up each participant
 * without an Id by its Link through the persons provider. Complete(person, film) instead matches
 * the participants against one given person. Both overloads leave existing ids alone and return
 * true if any id was set.
 */
using System;
using Common.Providers.Persons;
using Common.SharedObject;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;

namespace CineBot.Parser.Builders
{
    public class PersonIdCastingCompletor : IPersonIdCastingCompletor
    {
        private readonly IPersonsProvider _personsProvider;

        public PersonIdCastingCompletor()
        {
            _personsProvider = new PersonsProvider();
        }

        #region Implementation of IPersonIdCastingCompletor
        public bool Complete(Film film)
        {
            if(film == null) throw new ArgumentNullException("film");

            bool updated = false;

            film.GetAllParticipants().ForEach(participant =>
            {
                // Participants that already have an id are never overwritten.
                if (participant.Id.IsNullOrEmpty())
                {
                    var person = _personsProvider.GetPersonByLink(participant.Link);

                    if (person != null)
                    {
                        participant.Id = person.Id;
                        updated = true;
                    }
                }
            });

            return updated;
        }

        public bool Complete(Person person, Film film)
        {
            if(person == null) throw new ArgumentNullException("person");
            if(film == null) throw new ArgumentNullException("film");

            bool updated = false;
            film.GetAllParticipants().ForEach(participant =>
            {
                // Needed because every string contains the empty string, so an empty participant
                // link would match any person.
                if (participant.Link.IsNullOrEmpty())
                    return;

                if (participant.Id.IsNullOrEmpty())
                {
                    if (person.Link.Contains(participant.Link) || person.Link == participant.Link)
                    {
                        participant.Id = person.Id;
                        updated = true;
                    }
                }
            });

            return updated;
        }
        #endregion
    }
}
