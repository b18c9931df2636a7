/*
 * Fills a Film's directors, producers and actors from a casting page. Build loads the page, then
 * runs the four abstract steps in a fixed order: writers, actors, producers, directors. Subclasses
 * implement each step by passing a factory type and an XPath pattern to the protected helpers.
 * Each helper turns every matched node into a person through EntityFactoryFabric and adds that
 * person unless the name is already listed. It then hands any person link to AddNewPerson, which
 * stores the person through Proxy only when no record with that URL exists yet.
 */
namespace CineBot.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Common.SharedObject.Persons;

    using CineBot.Parser.Builders;

    using Common.SharedObject;
    using Common.SharedObject.PersonBases;

    using HtmlAgilityPack;

    using MoreLinq;

    using OpenQA.Selenium;

    public abstract class AllocineBuilderFilmCastingPage : GenericBuilder
    {
        /// <summary>
        /// The film being filled; each helper replaces one of its person lists.
        /// </summary>
        private readonly Film _film;

        protected AllocineBuilderFilmCastingPage(IWebDriver driver, string url, Film film)
            : base(driver, url)
        {
            _film = film;
        }


        /// <summary>
        /// LoadPage comes first because every step queries PageResult.
        /// </summary>
        public override void Build()
        {
            LoadPage();
            Logger.Info("\nBuild writers");
            BuildWriters();

            Logger.Info("\nBuild actors");
            BuildActors();

            Logger.Info("\nBuild producers");
            BuildProducers();

            Logger.Info("\nBuild directors");
            BuildDirectors();
        }

        /// <summary>
        /// Any exception is logged and swallowed, so one failing person page does not stop the loop
        /// over the remaining nodes.
        /// </summary>
        private void AddNewPerson(string url)
        {
            try
            {
                Logger.Info(String.Format("\ncreate new person by url {0}", url));
                // Links that do not contain the site root are ignored without a lookup.
                if (!url.Contains("http://www.allocine.fr/"))
                {
                    return;
                }
                // The lookup by URL is what stops duplicates here, since the helpers call this
                // even for people they skipped as same-named.
                Person person = Proxy.GetPersonByUrl(url);
                if (person != null)
                {
                    Logger.Info(String.Format("\nperson {0} already exist. skip next", person.FullName));
                    return;
                }
                person = new Person { Link = url };
                var builder = new AllocinePersonPartConstructorBuilder(Driver, url, person);
                Logger.Info("\nbuild page constructor person");
                builder.Build();
                var persister = new PersonPersisters(person);
                Logger.Info("\npersist in database.");
                persister.Persist();
            }
            catch (Exception e)
            {
                Logger.Error(String.Format("\n****error**** {0}", e));
            }
        }

        protected abstract void BuildActors();

        protected abstract void BuildProducers();

        protected abstract void BuildDirectors();

        protected abstract void BuildWriters();

        /// <summary>
        /// Directors is reset before the query, so a pattern that matches nothing leaves the film
        /// with an empty list rather than stale entries.
        /// </summary>
        protected void BuildDirectors(Type type, string pattern)
        {
            _film.Directors = new List<Director>();

            var directors = PageResult.SelectNodes(pattern);

            if (directors == null)
            {
                Logger.Info(String.Format("ERROR xpath: pattern {0} no match", pattern));
                return;
            }

            directors.ToList().ForEach(item =>
            {
                // If the fabric returns something that is not a DirectorFactory, the cast gives
                // null and the node is skipped.
                var factory = EntityFactoryFabric.Instance.Get(type, item) as DirectorFactory;

                if (factory == null)
                {
                    return;
                }

                factory.Build();

                // Deduplication is by FullName, so two rows for the same name give one entry,
                // keeping the first row's factory result.
                if (_film.Directors.All(a => a.FullName != factory.Director.FullName))
                {
                    _film.Directors.Add(factory.Director);
                }

                // This runs whether or not the person was just added, so a repeated name still
                // triggers a lookup by its link.
                if (!string.IsNullOrEmpty(factory.Director.Link))
                {
                    AddNewPerson(factory.Director.Link);
                }
            });
        }

        /// <summary>
        /// Same flow as BuildDirectors, applied to Producers with ProducerFactory.
        /// </summary>
        protected void BuildProducers(Type type, string pattern)
        {
            _film.Producers = new List<Producer>();

            var producers = PageResult.SelectNodes(pattern);

            if (producers == null)
            {
                Logger.Info(String.Format("ERROR xpath: pattern {0} no match", pattern));
                return;
            }

            producers.ToList().ForEach(item =>
            {
                var factory = EntityFactoryFabric.Instance.Get(type, item) as ProducerFactory;

                if (factory == null)
                {
                    return;
                }

                factory.Build();

                if (_film.Producers.All(a => a.FullName != factory.Producer.FullName))
                {
                    _film.Producers.Add(factory.Producer);
                }

                if (!string.IsNullOrEmpty(factory.Producer.Link))
                {
                    AddNewPerson(factory.Producer.Link);
                }
            });
        }

        /// <summary>
        /// Same flow as BuildDirectors, applied to Actors with ActorFactory.
        /// </summary>
        protected void BuildActors(Type type, string pattern)
        {
            _film.Actors = new List<Actor>();

            var actors = PageResult.SelectNodes(pattern);

            if (actors == null)
            {
                Logger.Info(String.Format("ERROR xpath: pattern {0} no match", pattern));
                return;
            }

            actors.ToList().ForEach(item =>
            {
                var factory = EntityFactoryFabric.Instance.Get(type, item) as ActorFactory;

                if (factory == null)
                {
                    return;
                }

                factory.Build();

                if (_film.Actors.All(a => a.FullName != factory.Actor.FullName))
                {
                    _film.Actors.Add(factory.Actor);
                }

                if (!string.IsNullOrEmpty(factory.Actor.Link))
                {
                    AddNewPerson(factory.Actor.Link);
                }
            });
        }
    }
}
