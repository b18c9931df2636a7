using System;
using Common.Datas;
using Common.SharedObject.Persons;

namespace Common.Updaters.Persons
{
    /// <summary>
    /// Stores the person, built just now, in place of the stored one with its id, or adds it; the
    /// parse date is set so that the batch updater knows when it was last built.
    /// </summary>
    public class PersonUpdater : IPersonUpdater
    {
        public void Update(Person person)
        {
            person.ParsedDate = DateTime.Now;
            MongoContext.Instance.PersonFactory.Update(person);
        }
    }
}
