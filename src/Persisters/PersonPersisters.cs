/*
 * Stores one Person, using PersonFactory.AddPerson when its Id is empty and Update otherwise.
 * IsReady only reports whether a person was given, and Persist does not consult it.
 */
using Common.Datas;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;

namespace Common.Persisters
{
    public class PersonPersisters : Persister
    {
        private readonly Person  _person;

        public PersonPersisters(Person  person)
        {
            _person = person;
        }

        public override bool IsReady()
        {
            return   _person != null;
        }

        public override void Persist()
        {
            if (_person.Id.IsNullOrEmpty())
                MongoContext.Instance.PersonFactory.AddPerson(_person);
                else
                MongoContext.Instance.PersonFactory.Update(_person);
        }
    }
}
