/*
 * Fills a Film's cast lists from its casting page. Build loads the page and then runs four
 * abstract steps in a fixed order: writers, actors, producers and directors. Subclasses can
 * implement the actor, producer and director steps by passing an entity type and an XPath to the
 * protected helpers. Each helper turns every matched node into a person through a factory from
 * EntityFactoryFabric and appends that person to the film unless the name is already present. It
 * also hands the person's link to the person adder, which stores a Person record. Participant ids
 * are filled in last, from the stored records.
 */
using Common.SharedObject;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;
using OpenQA.Selenium;
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.Container;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using CineBot.Parser.Builders.EntityFactories;
using CineBot.Parser.Builders.EntityFactories.Actors;
using CineBot.Parser.Builders.EntityFactories.Directors;
using CineBot.Parser.Builders.EntityFactories.Producers;
using Evrifen.Service.Utilities;
using Unity;

namespace CineBot.Parser.Builders
{
    public abstract class AllocineBuilderFilmCastingPage : GenericBuilder
    {
        
        #region fields
        private readonly Film _film;
        /// <summary>
        /// Created directly rather than resolved from the container, so it always uses
        /// PersonIdCastingCompletor.
        /// </summary>
        private readonly IPersonIdCastingCompletor _personIdCastingCompletor; 
        /// <summary>
        /// Resolved from the container under the Allocine registration name, with the shared Logger
        /// supplied as its logger.
        /// </summary>
        private readonly IPersonAdder _personAdder;
        protected readonly IParticipantsBuilder ParticipantsBuilder;
        #endregion

        protected AllocineBuilderFilmCastingPage(IWebDriver driver, string url, Film film)
            : base(driver, url)
        {
            _film = film;

            // Passes the static Logger as the "logger" constructor argument; only the person adder
            // resolution reuses this instance, while ParticipantsBuilder gets its own override.
            var overrides = new ParameterOverride("logger", Logger);
            _personIdCastingCompletor = new PersonIdCastingCompletor();
            ParticipantsBuilder = UnityContainerWebParser.GetContainer()
                                       .Resolve<IParticipantsBuilder>(new ParameterOverride("logger", Logger));

            _personAdder = UnityContainerWebParser.GetContainer()
                                       .Resolve<IPersonAdder>(PersonAdderType.Allocine.ToString(), overrides);
        }

        #region methods
        /// <summary>
        /// CompletePersonId must stay last: it looks up participants by link, so it can only match
        /// persons that the earlier steps have already stored through AddNewPerson.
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
            Logger.Info("\nComplete person's id");
            CompletePersonId();
        }
       
        private void AddNewPerson(string url)
        {
            _personAdder.AddNewPerson(Driver, url);
        }

        protected void BuildDirectors(Type type, string pattern)
        {
            // Creates the list only when it is null, so Add below never hits a null list and any
            // directors already present are kept.
            _film.Directors = _film.Directors ?? new List<Director>();

            var list = PageResult.SelectNodes(pattern);

            // With no match, the film keeps its current list, which is an empty new one if it was
            // null before.
            if (list == null)
            {
                Logger.Info(string.Format("ERROR xpath: pattern {0} no match", pattern));

                return;
            }

            list.ToList().ForEach(item =>
            {
                // Nodes whose factory is missing or is not a DirectorBuilder are skipped without
                // logging.
                var factory = EntityFactoryFabric.Instance.Get(type, item, _film) as DirectorBuilder;

                if (factory == null)
                    return;

                factory.Build();

                // Entries are deduplicated by FullName alone, so two different people with the
                // same name end up as one entry.
                if (_film.Directors.All(a => a.FullName != factory.Director.FullName))
                    _film.Directors.Add(factory.Director);

                // This runs even for a name that was already in the list; a link that is already
                // stored then makes the Allocine adder return early without rebuilding the person.
                if (!string.IsNullOrEmpty(factory.Director.Link))
                {
                    AddNewPerson(factory.Director.Link);
                }
            });
        }

        protected void BuildProducers(Type type, string pattern)
        {
            // Same flow as BuildDirectors, using ProducerFactory and deduplicating on
            // Producer.FullName.
            _film.Producers = _film.Producers ?? new List<Producer>();

            var list = PageResult.SelectNodes(pattern);

            if (list == null)
            {
                Logger.Info(string.Format("ERROR xpath: pattern {0} no match", pattern));

                return;
            }

            list.ToList().ForEach(item =>
            {
                var factory = EntityFactoryFabric.Instance.Get(type, item, _film) as ProducerFactory;

                if (factory == null)
                    return;

                factory.Build();

                if (_film.Producers.All(a => a.FullName != factory.Producer.FullName))
                    _film.Producers.Add(factory.Producer);

                if (!string.IsNullOrEmpty(factory.Producer.Link))
                {
                    AddNewPerson(factory.Producer.Link);
                }
            });
        }

        protected void BuildActors(Type type, string pattern)
        {
            // Same flow as BuildDirectors, using ActorFactory and deduplicating on Actor.FullName;
            // an actor listed for several roles is added once but sent to the adder each time.
            _film.Actors = _film.Actors ?? new List<Actor>();

            var list = PageResult.SelectNodes(pattern);

            if (list == null)
            {
                Logger.Info(string.Format("ERROR xpath: pattern {0} no match", pattern));

                return;
            }

            list.ToList().ForEach(item =>
            {
                var factory = EntityFactoryFabric.Instance.Get(type, item, _film) as ActorFactory;

                if (factory == null)
                    return;

                factory.Build();

                if (_film.Actors.All(a => a.FullName != factory.Actor.FullName))
                    _film.Actors.Add(factory.Actor);

                if (!string.IsNullOrEmpty(factory.Actor.Link))
                {
                    AddNewPerson(factory.Actor.Link);
                }
            });
        }

        /// <summary>
        /// Copies stored person ids onto participants that have none, matching them by link.
        /// </summary>
        private void CompletePersonId()
        {
            _personIdCastingCompletor.Complete(_film);
        }

        protected abstract void BuildActors();

        protected abstract void BuildProducers();

        protected abstract void BuildDirectors();

        protected abstract void BuildWriters();

        #endregion
    }
}
