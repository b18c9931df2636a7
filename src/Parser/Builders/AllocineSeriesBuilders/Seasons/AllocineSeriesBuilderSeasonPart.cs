/*
 * Base for builders that parse one part of a season page; it holds the Season they fill.
 * AddNewPerson looks a person up by URL. Only when none is stored does it build a new Person from
 * that page and pass it to the updater resolved under the missing-data completor name.
 */
using CineBot.Parser.Builders.AllocinePersonBuilders;
using Common.Containers;
using Common.Datas;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.Updaters._Series;
using Common.Updaters.Persons;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public abstract class AllocineSeriesBuilderSeasonPart : GenericBuilder
    {
        protected Season Season;

        public AllocineSeriesBuilderSeasonPart(IWebDriver driver, string url, Season season) : base(driver, url)
        {
            Season = season;
        }

        protected void AddNewPerson(string url)
        {
            Logger.Info($"create new person by url {url}");
            var person = MongoContext.Instance.PersonFactory.GetPersonByUrl(url);
            if (person != null)
            {
                return;
            }

            person = new Person { Link = url };

            new AllocinePersonPartConstructorBuilder(Driver, url, person).Build();
            Container.Resolve<IPersonUpdater>(EntityUpdaterType.MissingDataListCompletor.ToString()).Update(person);
        }
    }
}
