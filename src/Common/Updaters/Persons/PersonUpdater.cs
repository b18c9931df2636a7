using Common.Datas;
using Common.SharedObject.Persons;

namespace Common.Updaters.Persons
{
    /// <summary>
    /// Stores the person in place of the stored one with its id, or adds it.
    /// </summary>
    public class PersonUpdater : IPersonUpdater
    {
        public void Update(Person person)
        {
            MongoContext.Instance.PersonFactory.Update(person);
        }
    }
}
