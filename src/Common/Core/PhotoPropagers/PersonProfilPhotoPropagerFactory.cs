/*
 * Each call creates a new propager that keeps the given lists themselves, not copies of them.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Core.PhotoPropagers
{
    public class PersonProfilPhotoPropagerFactory : IPersonProfilPhotoPropagerFactory
    {
        public IPersonProfilPhotoPropager GetPersonProfilPhotoPropager(List<string> userIds, List<Film> films)
        {
            return new PersonProfilPhotoPropager(userIds, films);
        }
    }
}
