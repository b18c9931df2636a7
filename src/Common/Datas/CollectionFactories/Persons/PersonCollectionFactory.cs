/*
 * Stored persons, found by a single link or by any link in a set; AddPerson stores without
 * checking for an existing link.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Persons;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories.Persons
{
    public class PersonCollectionFactory : CollectionFactory<Person>
    {
        public PersonCollectionFactory(DocumentCollection<Person> collection) : base(collection)
        {
        }

        public Person GetPersonByUrl(string url)
        {
            return Collection.Find(a => a.Link == url).FirstOrDefault();
        }

        public List<Person> GetPersonsByUrls(IEnumerable<string> urls)
        {
            // Null urls are dropped and repeated urls collapse, so each matching person is
            // returned once and a person without a link never matches.
            var links = new HashSet<string>(urls.Where(a => a != null));
            return Collection.Find(a => a.Link != null && links.Contains(a.Link));
        }

        public void AddPerson(Person person)
        {
            Add(person);
        }
    }
}
