/*
 * Fills a season's casting from the series casting page. Build first loads that page, then follows
 * the link to this season's own casting view. It then extracts actors, writers, producers and
 * directors, in that order, through the participants builder. Each group is merged into the
 * season's list only when it is non-empty and every entry is complete. Actors, writers and
 * producers are also added to each person's filmography for this series and season; directors are
 * not.
 */
using System.Linq;
using CineBot.Container;
using Common.Core.Persons.Builders;
using Common.Providers.Persons;
using Common.SharedObject.ESeries;
using Common.SharedObject.Filmographies;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using Unity;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public class AllocineSeriesBuilderSeasonCastingPage : AllocineSeriesBuilderSeasonPart
    {
        private readonly IParticipantsBuilder _participantsBuilder;
        private readonly IPageLoader _pageLoader;
        /// <summary>
        /// The parent series, kept only to pass to the filmography adder next to the season.
        /// </summary>
        private readonly Series _localSeries;

        public AllocineSeriesBuilderSeasonCastingPage(IWebDriver driver, string url, Series series, Season season) : base(driver, url, season)
        {
            _localSeries = series;

            // The participants builder is resolved with its logger parameter overridden by
            // GenericBuilder.Logger, so card parsing logs to the same place as this builder.
            var container = UnityContainerWebParser.GetContainer();
            _participantsBuilder = container.Resolve<IParticipantsBuilder>(new ParameterOverride("logger", GenericBuilder.Logger));
            _pageLoader = container.Resolve<IPageLoader>();
        }

        /// <summary>
        /// The order matters: LoadPage sets PageResult, LoadSeasonPage reads that page and may
        /// replace it, and every Build* step then parses whichever page PageResult holds.
        /// </summary>
        public override void Build()
        {
            LoadPage();
            LoadSeasonPage();
            BuildActors();
            BuildWriters();
            BuildProducers();
            BuildDirectors();
        }

        private void LoadSeasonPage()
        {
            // Finds the casting filter's "Saison" label and climbs to its parent, which holds the
            // list of per-season links.
            var seasonCastingNode = PageResult.SelectSingleNode("//*[contains(@class,'series-casting-filter')]//span[contains(@class,'what') and contains(text(),'Saison')]")?.ParentNode;
            // On a miss the method only logs, so PageResult stays the page loaded by LoadPage and
            // the casting steps read that page instead.
            if (seasonCastingNode == null)
            {
                GenericBuilder.Logger.Error($"Impossible to match page {Url} with pattern //*[contains(@class,'series-casting-filter')]//span[contains(@class,'what') and contains(text(),'Saison')]");
                return;
            }

            // The link text must be the season's own, so position 1 does not match "Saison 10".
            var pattern = $".//ul[contains(@class,'list')]//li//a[normalize-space(text())='Saison {Season.Position}']";
            var seasonLink = seasonCastingNode.SelectSingleNode(pattern)?.Attributes["href"]?.Value;
            if (seasonLink.IsNullOrEmpty())
            {
                GenericBuilder.Logger.Error($"Impossible to match page {Url} with pattern {pattern}");
                return;
            }

            // The href is appended to the site root to form the season-specific casting URL, and
            // the loaded page replaces PageResult.
            PageResult = _pageLoader.LoadPage(Driver, $"http://www.allocine.fr/{seasonLink}");
        }

        private void BuildDirectors()
        {
            var directors = _participantsBuilder.Build(Driver, PageResult, CastingLabels.Directors).Select(a => new Director(a)).ToList();
            if (directors.Any())
            {
                // A single incomplete director drops the whole group, so the season list is only
                // touched with fully built entries.
                if (directors.All(a => a.IsComplete()))
                {
                    // The season list is created on first use so the completor always receives a
                    // list to fill.
                    if (Season.Directors == null)
                        Season.Directors = new System.Collections.Generic.List<Director>();

                    this.Container.Resolve<IMissingDataListCompletor>().Complete(directors, Season.Directors);
                }
            }
        }

        private void BuildActors()
        {
            var actors = _participantsBuilder.Build(Driver, PageResult, CastingLabels.Actors).Select(a => new Actor(a)).ToList();

            if (actors.Any())
            {
                if (actors.All(a => a.IsComplete()))
                {
                    if (Season.Actors == null)
                        Season.Actors = new System.Collections.Generic.List<Actor>();

                    this.Container.Resolve<IMissingDataListCompletor>().Complete(actors, Season.Actors);
                }
            }

            // Runs even when the merge above was skipped because an actor was incomplete. Each
            // stored person is matched back to the parsed actor with the same Id so that actor's
            // Role goes into the filmography.
            this.Container.Resolve<IPersonsProvider>().GetPersonsByIds(actors.Select(a => a.Id).ToList()).ForEach(fullPerson =>
            {
                var associedActor = actors.FirstOrDefault(a => a.Id == fullPerson.Id);
                this.Container.Resolve<IFilmographyAdder>().AddSkilllFromSeason(fullPerson, _localSeries, Season, FilmographyType.Actor, associedActor.Role);
            });
        }

        private void BuildWriters()
        {
            var writers = _participantsBuilder.Build(Driver, PageResult, CastingLabels.Writers).Select(a => new Writer(a)).ToList();
            if (writers.Any())
            {
                if (writers.All(a => a.IsComplete()))
                {
                    if (Season.Writers == null)
                        Season.Writers = new System.Collections.Generic.List<Writer>();

                    this.Container.Resolve<IMissingDataListCompletor>().Complete(writers, Season.Writers);
                }
            }


            // Writers get the fixed CastingSkillLabels.Writer skill, not a per-person role, and
            // are recorded whether or not the merge ran.
            this.Container.Resolve<IPersonsProvider>().GetPersonsByIds(writers.Select(a => a.Id).ToList()).ForEach(fullPerson =>
            {
                this.Container.Resolve<IFilmographyAdder>().AddSkilllFromSeason(fullPerson, _localSeries, Season, FilmographyType.Writer, CastingSkillLabels.Writer);
            });
        }

        private void BuildProducers()
        {
            var producers = _participantsBuilder.Build(Driver, PageResult, CastingLabels.Proucers).Select(a => new Producer(a)).ToList();

            if (producers.Any())
            {
                if (producers.All(a => a.IsComplete()))
                {
                    if (Season.Producers == null)
                        Season.Producers = new System.Collections.Generic.List<Producer>();

                    this.Container.Resolve<IMissingDataListCompletor>().Complete(producers, Season.Producers);
                }
            }

            // Producers, like writers, get a fixed skill label and are recorded regardless of
            // completeness.
            this.Container.Resolve<IPersonsProvider>().GetPersonsByIds(producers.Select(a => a.Id).ToList()).ForEach(fullPerson =>
            {
                this.Container.Resolve<IFilmographyAdder>().AddSkilllFromSeason(fullPerson, _localSeries, Season, FilmographyType.Producer, CastingSkillLabels.Proucer);
            });
        }
    }

    /// <summary>
    /// Heading texts handed to the participants builder to pick each casting section. Writers and
    /// producers accept either of two headings. CardPersonBuilder also checks the actor list to
    /// decide whether to read a role.
    /// </summary>
    public static class CastingLabels
    {
        public static System.Collections.Generic.List<string> Actors = new System.Collections.Generic.List<string> {"Acteurs et actrices"};
        public static System.Collections.Generic.List<string> Directors = new System.Collections.Generic.List<string> { "Réalisateurs" };
        public static System.Collections.Generic.List<string> Writers = new System.Collections.Generic.List<string> { "Scénaristes", "Scénario" };
        public static System.Collections.Generic.List<string> Proucers = new System.Collections.Generic.List<string> { "Producteurs", "Production" };
    }
}
