/*
 * Builds the library's Unity container on its first request and hands the same container to every
 * later caller. Each registration maps one interface to one implementation. No lifetime manager is
 * given, so Unity's default applies and each resolve creates a new instance. The three updaters
 * are registered twice: once unnamed and once under each name of EntityUpdaterType, and all of
 * those registrations lead to the same class.
 */
using System;
using Common.Core.Activities.Deletors;
using Common.Core.Persons.Builders;
using Common.Core.PhotoPropagers;
using Common.PageParsers;
using Common.Providers.Movies;
using Common.Providers.Persons;
using Common.Providers._Series;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Common.Updaters.Movies;
using Common.Updaters.Persons;
using Common.Updaters._Series;
using Unity;

namespace Common.Containers
{
    /// <summary>
    /// The data library's services, in a container created once per process. The updaters are
    /// registered under every name their callers resolve them by.
    /// </summary>
    public static class UnityContainerCommon
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode runs the factory once, even when the first calls come
        /// from several threads at once, so RegisterTypes never runs twice on shared state.
        /// </summary>
        private static readonly Lazy<IUnityContainer> Container = new Lazy<IUnityContainer>(() =>
        {
            var container = new UnityContainer();
            RegisterTypes(container);
            return container;
        });

        public static IUnityContainer GetContainer()
        {
            return Container.Value;
        }

        private static void RegisterTypes(IUnityContainer container)
        {
            container.RegisterType<IMovieUpdater, MovieNormalUpdater>();
            container.RegisterType<IPersonUpdater, PersonUpdater>();
            container.RegisterType<ISeriesUpdater, SeriesUpdater>();
            // Registering under every enum name lets a caller resolve by any EntityUpdaterType
            // name and still get an updater; a name added to the enum is covered without further
            // change here.
            foreach (var name in Enum.GetNames(typeof(EntityUpdaterType)))
            {
                container.RegisterType<IMovieUpdater, MovieNormalUpdater>(name);
                container.RegisterType<IPersonUpdater, PersonUpdater>(name);
                container.RegisterType<ISeriesUpdater, SeriesUpdater>(name);
            }

            // From here on, each service is registered only unnamed, so it must be resolved
            // without a name.
            container.RegisterType<IPersonsProvider, PersonsProvider>();
            container.RegisterType<IMoviesProvider, MoviesProvider>();
            container.RegisterType<ISeriesProvider, SeriesProvider>();
            container.RegisterType<ISeriesClassificationProvider, SeriesClassificationProvider>();
            container.RegisterType<ISeriesClassificationUpdater, SeriesClassificationUpdater>();
            container.RegisterType<IMissingDataListCompletor, MissingDataListCompletor>();
            container.RegisterType<IFilmographyAdder, FilmographyAdder>();
            container.RegisterType<IPhotoFactory, PhotoObjectFactory>();
            container.RegisterType<IVideoFactory, VideoObjectFactory>();
            container.RegisterType<ISeasonFactory, SeasonFactory>();
            container.RegisterType<IEpisodeFactory, EpisodeFactory>();
            container.RegisterType<IPersonBaseFactory, PersonBaseFactory>();
            container.RegisterType<IPageResultProvider, PageResultProvider>();
            container.RegisterType<IPersonProfilPhotoPropagerFactory, PersonProfilPhotoPropagerFactory>();
            container.RegisterType<IIsolatedActivitiesDeletor, IsolatedActivitiesDeletor>();
        }
    }
}
