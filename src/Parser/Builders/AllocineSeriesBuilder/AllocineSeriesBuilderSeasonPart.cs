/*
 * Base for builders of one season page, holding the Season and offering AddNewPerson, which
 * scrapes and stores a person linked from it.
 */
using CineBot.Parser.Constructors;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilder
{
    public class AllocineSeriesBuilderSeasonPart: GenericBuilder
    {
        protected Season Season;
        public AllocineSeriesBuilderSeasonPart(IWebDriver driver, string url, Season season) : base(driver, url)
        {
            Season = season;
        }

        protected void AddNewPerson(string url)
        {
            Logger.Info($"create new person by url {url}");

            Person person = Proxy.GetPersonByUrl(url);
            // A person the proxy already knows by this URL is neither scraped nor stored again.
            if (null != person) return;
            
            person = new Person() {Link = url};

            var personBuilder = new AllocinePersonPartConstructorBuilder(Driver, url, person);
            personBuilder.Build();

            // Persisting follows Build so the stored person carries the scraped data.
            var persister = new PersonPersisters(person);
            persister.Persist();
        }
    }
}
