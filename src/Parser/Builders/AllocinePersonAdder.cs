/*
 * Creates and stores a Person from a person-page url unless one with that link already exists.
 * After checking its arguments, it ignores urls outside the site prefix and looks the link up in
 * storage. If no record is found, it fills a new Person through
 * AllocinePersonPartConstructorBuilder and saves it with the person updater. It returns the record
 * read back by link. It returns null when it skips the url, when the person already exists, or
 * when an exception occurs.
 */
using System;
using CineBot.Parser.Builders.AllocinePersonBuilders;
using Common.Containers;
using Common.SharedObject.Persons;
using Common.Updaters._Series;
using Common.Updaters.Persons;
using Common.Providers.Persons;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders
{
    public class AllocinePersonAdder : IPersonAdder
    {
        private readonly IProviderLogger _logger;
        private readonly IPersonUpdater _personUpdater;
        private readonly IPersonsProvider _personsProvider;

        /// <summary>
        /// Both dependencies come from the common container; the public constructor chains here, so
        /// they are set before the logger.
        /// </summary>
        private AllocinePersonAdder()
        {
            var container = UnityContainerCommon.GetContainer();
            _personUpdater = container.Resolve<IPersonUpdater>(EntityUpdaterType.PersonUpdater.ToString());

            _personsProvider = container.Resolve<IPersonsProvider>();
        }

        public AllocinePersonAdder(IProviderLogger logger) : this()
        {
            _logger = logger;
        }

        #region Implementation of IPersonAdder
        public Person AddNewPerson(IWebDriver driver, string url)
        {
            if(driver == null) throw new ArgumentNullException("driver");
            // These checks sit outside the try, so bad arguments throw to the caller instead of
            // returning null.
            if (url.IsNullOrEmpty()) throw new ArgumentNullException("url");

            try
            {
                _logger.Info(string.Format("\ncreate new person by url {0}", url));

                // A plain substring test: an https or relative url does not contain this prefix
                // and returns null.
                if (url.Contains("http://www.allocine.fr/") == false)
                    return null;

                var person = _personsProvider.GetPersonByLink(url);

                if (person != null)
                {
                    _logger.Info(string.Format("\nperson {0} already set photo. skip next", person.FullName));

                    // Returns null for an existing person as well, so callers cannot tell a skip
                    // from a failure.
                    return null;
                }

                person = new Person
                {
                    Link = url,
                };

                var personPageBuilder = new AllocinePersonPartConstructorBuilder(driver, url, person);

                _logger.Info("\nbuild page constructor person");
                personPageBuilder.Build();

                _logger.Info("\npersist in database.");
                _personUpdater.Update(person);

                // Returns the record read back from storage, not the local object.
                return _personsProvider.GetPersonByLink(url);
            }
            catch (Exception exception)
            {
                // Any error while building or saving is logged and ends in null.
                _logger.Error(string.Format("\n****error**** {0}", exception));
            }

            return null;
        }
        #endregion
    }
}
