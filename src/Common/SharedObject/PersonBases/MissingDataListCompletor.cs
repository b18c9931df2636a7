using System.Collections.Generic;
using System.Linq;

namespace Common.SharedObject.PersonBases
{
    /// <summary>
    /// Adds to the stored list the parsed people it lacks (by link), and fills in what the stored
    /// entries miss from the parsed ones.
    /// </summary>
    public class MissingDataListCompletor : IMissingDataListCompletor
    {
        public void Complete<T>(List<T> parsed, List<T> stored) where T : PersonBase
        {
            if (parsed == null || stored == null)
                return;

            foreach (var person in parsed)
            {
                var known = stored.FirstOrDefault(a => a.Link == person.Link);
                if (known == null)
                {
                    stored.Add(person);
                    continue;
                }

                known.Id = string.IsNullOrEmpty(known.Id) ? person.Id : known.Id;
                known.FullName = string.IsNullOrEmpty(known.FullName) ? person.FullName : known.FullName;
                known.Photo = string.IsNullOrEmpty(known.Photo) ? person.Photo : known.Photo;
                if (known is Actor actor && person is Actor parsedActor && string.IsNullOrEmpty(actor.Role))
                    actor.Role = parsedActor.Role;
            }
        }
    }
}
