/*
 * Reads persons from the stored person collection; the single lookups return the first match or
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Persons;

namespace Common.Providers.Persons
{
    public class PersonsProvider : IPersonsProvider
    {
        public Person GetPersonByLink(string link)
        {
            return MongoContext.Instance.PersonFactory.GetPersonByUrl(link);
        }

        public Person GetPersonById(string id)
        {
            return MongoContext.Instance.PersonFactory.GetItems().FirstOrDefault(a => a.Id == id);
        }

        public List<Person> GetPersonsByIds(List<string> ids)
        {
            // The result follows stored order, not the order of ids, and a person appears once
            // even when its id is listed twice.
            return MongoContext.Instance.PersonFactory.GetItems().Where(a => ids.Contains(a.Id)).ToList();
        }

        public List<Person> GetAllPersons()
        {
            return MongoContext.Instance.PersonFactory.GetItems();
        }
    }
}
