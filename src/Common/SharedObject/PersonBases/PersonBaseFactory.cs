/*
 * Turns a stored person into a reference: the id, link, name and photo are copied, and the first
 * and last names stay null.
 */
using Common.SharedObject.Persons;

namespace Common.SharedObject.PersonBases
{
    public class PersonBaseFactory : IPersonBaseFactory
    {
        public PersonBase Create(Person person)
        {
            return new PersonBase { Id = person.Id, Link = person.Link, FullName = person.FullName, Photo = person.Photo };
        }
    }
}
