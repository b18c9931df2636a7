/*
 * Something that holds photos and a list of the people who took part.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ESeries
{
    public interface IEntityPersonPhotos
    {
        List<PhotoWithPersons> Photos { get; set; }

        IEnumerable<PersonBase> GetAllParticipants();
    }
}
