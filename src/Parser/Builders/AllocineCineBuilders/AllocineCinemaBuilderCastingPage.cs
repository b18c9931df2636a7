/*
 * Fills a Cinema's directors, actors, producers and writers from its casting page and records each
 * person's part in their filmography. Each of the four overrides follows the same steps. It parses
 * the category's participants from the loaded page and wraps them in the matching role type. It
 * merges them into the Cinema's list through IMissingDataListCompletor. It then loads the stored
 * person records by id and adds a skill tied to this Cinema through IFilmographyAdder. The merge
 * and the filmography update are independent: the update runs on the parsed ids even when the
 * merge is skipped.
 */
using System.Collections.Generic;
using System.Linq;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using Common.Core.Persons.Builders;
using Common.Providers.Persons;
using Common.SharedObject.Filmographies;
using Common.SharedObject.PersonBases;
using OpenQA.Selenium;
using Common.SharedObject.Cinemas;
using Unity;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaBuilderCastingPage : AllocineBuilderFilmCastingPage
    {
        /// <summary>
        /// The cinema whose casting lists are filled; the same object is also handed to the base
        /// constructor.
        /// </summary>
        public Cinema Cinema;
        public AllocineCinemaBuilderCastingPage(IWebDriver driver, string url, Cinema cinema)
            : base(driver, url, cinema)
        {
            this.Cinema = cinema;
        }

        protected override void BuildDirectors()
        {
            var directors = ParticipantsBuilder.Build(Driver, PageResult, CastingLabels.Directors).Select(a => new Director(a)).ToList();

            if (directors.Any())
            {
                // A single incomplete director skips the merge for the whole list and leaves
                // Cinema.Directors unchanged; the filmography update below still runs.
                if (directors.All(a => a.IsComplete()))
                {
                    // The list is created when absent, so Complete always has a target to merge
                    // into.
                    if (Cinema.Directors == null)
                        Cinema.Directors = new List<Director>();
                    Container.Resolve<IMissingDataListCompletor>().Complete(directors, Cinema.Directors);
                }
            }

            //to update personData

            var fillPersonIds = directors.Select(a => a.Id).ToList();
            // The skill is added only to the records the provider returns for these ids; an id it
            // does not return gets no filmography entry.
            Container.Resolve<IPersonsProvider>()
                .GetPersonsByIds(fillPersonIds).ForEach(fullPerson =>
                {
                    Container.Resolve<IFilmographyAdder>()
                        .AddSkillFromMovie(fullPerson, Cinema, FilmographyType.Director, CastingSkillLabels.Director);
                });

        }



        protected override void BuildActors()
        {
            var actors =
                ParticipantsBuilder.Build(Driver, PageResult, CastingLabels.Actors)
                    .Select(a => new Actor(a))
                    .ToList();

            if (actors.Any())
            {
                // As with directors, one incomplete actor blocks the merge for all actors.
                if (actors.All(a => a.IsComplete()))
                {
                    if (Cinema.Actors == null)
                        Cinema.Actors = new List<Actor>();
                    Container.Resolve<IMissingDataListCompletor>().Complete(actors, Cinema.Actors);
                }
            }

            //to update personData

            var fillPersonIds = actors.Select(a => a.Id).ToList();
            Container.Resolve<IPersonsProvider>()
                .GetPersonsByIds(fillPersonIds).ForEach(fullPerson =>
                {
                    // The role is read from the parsed list, which holds every id asked for, even
                    // when the merge was skipped.
                    var actor = actors.FirstOrDefault(a => a.Id == fullPerson.Id);
                    // Actors are the only category whose skill label comes from the parsed data,
                    // the actor's role, rather than a fixed CastingSkillLabels value.
                    Container.Resolve<IFilmographyAdder>()
                        .AddSkillFromMovie(fullPerson, Cinema, FilmographyType.Actor, actor.Role);
                });
        }


        protected override void BuildProducers()
        {

            // Producers follow the director pattern, using FilmographyType.Producer and a fixed
            // skill label.
            var producers = ParticipantsBuilder.Build(Driver, PageResult, CastingLabels.Proucers).Select(a => new Producer(a)).ToList();

            if (producers.Any())
            {
                // An incomplete producer blocks the merge for the whole list, but the producers
                // still get filmography entries below.
                if (producers.All(a => a.IsComplete()))
                {
                    if (Cinema.Producers == null)
                        Cinema.Producers = new List<Producer>();
                    Container.Resolve<IMissingDataListCompletor>().Complete(producers, Cinema.Producers);
                }
            }

            //to update personData
            var fillPersonIds = producers.Select(a => a.Id).ToList();
            Container.Resolve<IPersonsProvider>()
                .GetPersonsByIds(fillPersonIds).ForEach(fullPerson =>
                {
                    Container.Resolve<IFilmographyAdder>()
                        .AddSkillFromMovie(fullPerson, Cinema, FilmographyType.Producer, CastingSkillLabels.Proucer);
                });
        }

        protected override void BuildWriters()
        {

            var writers = ParticipantsBuilder.Build(Driver, PageResult, CastingLabels.Writers).Select(a => new Writer(a)).ToList();

            if (writers.Any())
            {
                if (writers.All(a => a.IsComplete()))
                {
                    if (Cinema.Writers == null)
                        Cinema.Writers = new List<Writer>();
                    Container.Resolve<IMissingDataListCompletor>().Complete(writers, Cinema.Writers);
                }
            }


            //to update personData
            var fillPersonIds = writers.Select(a => a.Id).ToList();
            // The provider result is held in a local before iterating; the effect matches the
            // other three methods.
            var personList = Container.Resolve<IPersonsProvider>().GetPersonsByIds(fillPersonIds);
            personList.ForEach(fullPerson =>
            {
                Container.Resolve<IFilmographyAdder>()
                    .AddSkillFromMovie(fullPerson, Cinema, FilmographyType.Writer, CastingSkillLabels.Writer);
            });
        }

    }
}
