/*
 * Contract for storing one person; PersonUpdater also stamps its parse date.
 */
using Common.SharedObject.Persons;

namespace Common.Updaters.Persons
{
    public interface IPersonUpdater
    {
        void Update(Person person);
    }
}
