/*
 * Contract for reading stored persons by link, by id, by a list of ids, or all.
 */
using System.Collections.Generic;
using Common.SharedObject.Persons;

namespace Common.Providers.Persons
{
    public interface IPersonsProvider
    {
        Person GetPersonByLink(string link);
        Person GetPersonById(string id);
        List<Person> GetPersonsByIds(List<string> ids);
        List<Person> GetAllPersons();
    }
}
