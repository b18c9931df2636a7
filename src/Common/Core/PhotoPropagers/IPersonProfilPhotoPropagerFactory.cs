/*
 * Builds a profile-photo propager bound to the given user ids and films.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Core.PhotoPropagers
{
    public interface IPersonProfilPhotoPropagerFactory
    {
        IPersonProfilPhotoPropager GetPersonProfilPhotoPropager(List<string> userIds, List<Film> films);
    }
}
