namespace CineBot.Parser
{
    using Common.SharedObject.Persons;

    using Evrifen.Service.Utilities;

    /// <summary>
    /// Saves one Person through the service client: add when the Id is empty, update otherwise.
    /// AllocineBuilderFilmCastingPage uses it after building a person who was not found by URL.
    /// </summary>
    public class PersonPersisters : Persisters
    {
        private readonly Person _person;

        public PersonPersisters(Person person)
        {
            this._person = person;
        }

        public override bool IsReady()
        {
            return this._person != null;
        }

        public override void Persist()
        {
            if (this._person.Id.IsNullOrEmpty())
            {
                Proxy.AddPerson(this._person);
            }
            else
            {
                Proxy.UpdatePerson(this._person);
            }
        }
    }
}
