/*
 * Contract for turning a stored person into a person reference.
 */
using Common.SharedObject.Persons;

namespace Common.SharedObject.PersonBases
{
    public interface IPersonBaseFactory
    {
        PersonBase Create(Person person);
    }
}
