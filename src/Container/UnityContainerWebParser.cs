/*
 * Builds one shared Unity container on first request and fills it with the parser, builder, photo,
 * loader and updater registrations. The Lazy field makes RegisterTypes run when GetContainer is
 * first called, and later calls return that same container. Where one interface has several
 * implementations, each is registered under a name taken from an enum member's ToString(), so a
 * resolve must pass that name. Most types are built through the constructor that takes only an
 * IProviderLogger, resolved from the container.
 */
using System;
using Unity;
using Unity.Resolution;
using CineBot.Container;
using CineBot.Data.Updaters;
using CineBot.Parser;
using CineBot.Parser.Builders;
using CineBot.Parser.Builders.AllocineVods.Vods;

using CineBot.Parser.Builders.AllocineCineBuilders;
using CineBot.Parser.Builders.AllocineSeriesBuilders;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Classifications;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using CineBot.Rss.Parser;
using Common.Core;
using Common.Core.PhotoPropagers;
using Evrifen.Classifers.TextToTags;
using Evrifen.Rss.Parser;
using Evrifen.Teamcity.Loggers;
using IEpisodeDetailsParserFinder = CineBot.Parser.Builders.AllocineSeriesBuilders.IEpisodeDetailsParserFinder;
using ISeriesClassificationBuilder = CineBot.Parser.Builders.AllocineSeriesBuilders.Classifications.ISeriesClassificationBuilder;
using ISeriesClassificationsBuilder = CineBot.Parser.Builders.AllocineSeriesBuilders.Classifications.ISeriesClassificationsBuilder;
namespace CineBot.Container
{
	public class UnityContainerWebParser
	{
		/// <summary>
		/// The default Lazy&lt;T&gt;(Func&lt;T&gt;) constructor is thread-safe, so concurrent first
		/// calls still build and register a single container.
		/// </summary>
		private static readonly Lazy<IUnityContainer> Container = new Lazy<IUnityContainer>(() =>
		{
			var container = new UnityContainer();
			RegisterTypes(container);
			return container;
		});

		/// <summary>
		/// The first call runs RegisterTypes, so resolving from this container does not need any
		/// setup beforehand.
		/// </summary>
		public static IUnityContainer GetContainer()
		{
			return Container.Value;
		}

		/// <summary>
		/// Each registration gets its own InjectionConstructor, so that each of these types is created
		/// through its constructor taking only an IProviderLogger, resolved from the container.
		/// </summary>
		private static InjectionConstructor injectionConstructor => new InjectionConstructor(new ResolvedParameter<IProviderLogger>());

		public static void RegisterTypes(IUnityContainer container)
		{
			// The logger used where a resolve passes no "logger" override.
			container.RegisterInstance<IProviderLogger>(new TeamcityLogger(NLog.LogManager.GetLogger("CineBot")));
			// Types that take an NLog.ILogger directly get the "CineBot" logger without the
			// TeamcityLogger wrapper that IProviderLogger consumers receive.
			container.RegisterInstance<NLog.ILogger>(NLog.LogManager.GetLogger("CineBot"));

			container.RegisterType<IEpisodeWithoutLinkBuilder, EpisodeWithoutLinkBuilder>(injectionConstructor);

			// IRssParser has only named registrations here, so resolving it must pass one of these
			// names, for example RssParserType.news.ToString(), which is "news".
			container.RegisterType<IRssParser, AllocineTrailerRssParser>(RssParserType.trailer.ToString(), injectionConstructor);
			container.RegisterType<IRssParser, AllocineNewsRssParser>(RssParserType.news.ToString(), injectionConstructor);
			container.RegisterType<IRssParser, AllocineMoviesThisWeekRssParser>(RssParserType.moviesThisWeek.ToString(), injectionConstructor);
			container.RegisterType<IRssParser, AllocineMoviesAlwaysProjectedRssParser>(RssParserType.moviesAlwaysProjected.ToString(), injectionConstructor);
			
			//////serie film///////////

			container.RegisterType<IPersonPhotoOnFilmsPropager, PersonPhotoOnFilmsPropager>(injectionConstructor);
			container.RegisterType<IFilmAwardsBuilder, AllocineFilmAwardsBuilder>(injectionConstructor);
			// Registrations without injectionConstructor leave constructor choice to Unity's own
			// rules, so their dependencies must be resolvable from this container.
			container.RegisterType<IFilmStatusProvider, AllocineFilmStatusProvider>();
			container.RegisterType<ISeriesPhotoParser, AllocineSeriesPhotoParser>(SeriesPhotoParserType.Allocine.ToString(), injectionConstructor);
			container.RegisterType<ISeriesPhotoParser, IMDBSeriesPhotoParser>(SeriesPhotoParserType.IMDB.ToString(), injectionConstructor);
			container.RegisterType<ISeriesLinkFinder, IMDBSeriesLinkFinder>(injectionConstructor);

			container.RegisterType<ISeriesClassificationsBuilder, AllocineSeriesClassificationsBuilder>(injectionConstructor);
			container.RegisterType<ISeriesClassificationBuilder, AllocineSeriesClassificationBuilder>(injectionConstructor);
			container.RegisterType<IVideoFilmBuilder, AllocineVideosSeriesBuilder>(injectionConstructor);
			container.RegisterType<IEntityPhotosPageFinder, IMDBEpisodePhotosPageFinder>(injectionConstructor);
			container.RegisterType<IEpisodeActorsBuilder, IMDBEpisodeActorsBuilder>(injectionConstructor);
			// The Allocine and Imdb names are shared by IEpisodePhotosParser and
			// IEntityPhotoBuilder, so a single IEpisodePhotosParserType value picks a matching
			// parser and photo builder.
			container.RegisterType<IEpisodePhotosParser, AllocineEpisodePhotosParser>(IEpisodePhotosParserType.Allocine.ToString(), injectionConstructor);
			container.RegisterType<IEntityPhotoBuilder, AllocineEntityPhotoBuilder>(IEpisodePhotosParserType.Allocine.ToString(), injectionConstructor);
			container.RegisterType<IEpisodePhotosParser, IMDBEpisodePhotosParser>(IEpisodePhotosParserType.Imdb.ToString(), injectionConstructor);
			container.RegisterType<IEntityPhotoBuilder, IMDBEpisodePhotoBuilder>(IEpisodePhotosParserType.Imdb.ToString(), injectionConstructor);
			container.RegisterType<IEpisodeDetailsParserFinder, IMDBEpisodeDetailsParserFinder>(injectionConstructor);
			container.RegisterType<IEpisodeDetailsParser, IMDBEpisodeDetailsParser>(injectionConstructor);
			container.RegisterType<IEpisodeDetailsBuilder, IMDBEpisodeDetailsBuilder>(injectionConstructor);

			container.RegisterType<IPageLoader, PageLoader>();

			container.RegisterType<IParticipantsBuilder, AllocineGlobalParticipantsBuilder>(injectionConstructor);
			// The participant builder is chosen by ParticipantBuilderType name: TableRow or Card.
			container.RegisterType<IParticipantBuilder, TableRowPersonBuilder>(ParticipantBuilderType.TableRow.ToString(), injectionConstructor);
			container.RegisterType<IParticipantBuilder, CardPersonBuilder>(ParticipantBuilderType.Card.ToString(), injectionConstructor);

			container.RegisterType<IEpisodeBuilder, AllocineEpisodeBuilder>(injectionConstructor);
			// The two IItemEpisodeBuilder implementations are told apart only by their
			// ItemEpisodeType name.
			container.RegisterType<IItemEpisodeBuilder, AllocineInfoEpisodeBuilder>(ItemEpisodeType.Info.ToString());
			container.RegisterType<IItemEpisodeBuilder, AllocineParticipantsBuilder>(ItemEpisodeType.Participants.ToString());
			container.RegisterType<IPersonsEpisodeBuilder, AllocinePersonsEpisodeBuilder>(injectionConstructor);

			container.RegisterType<IPersonAdder, AllocinePersonAdder>(PersonAdderType.Allocine.ToString(), injectionConstructor);

			container.RegisterType<IPersonIdTransmetor, PersonIdTransmetor>(injectionConstructor);
			container.RegisterType<IPersonDataBatchUpdater, PersonDataBatchUpdater>(injectionConstructor);

			container.RegisterType<IAllocineVodBuilder, AllocineVodBuilder>();
			container.RegisterType<IBeginIndexBuilder, BeginIndexBuilder>();
			container.RegisterType<ICriticsToTagsBuilder, CriticsToTagsBuilder>();
		}
	}
}
