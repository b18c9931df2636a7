/*
 * Single shared entry point to the stored collections. The instance is built lazily on the first
 * use of Instance, which opens a document store at the folder named by the mongo-data-folder app
 * setting. Each property wraps one named collection of that store for the rest of the process. The
 * providers, propagers and finders in this library reach storage through Instance, so they share
 * these collection objects.
 */
using System;
using System.Configuration;
using Common.Datas.CollectionFactories;
using Common.Datas.CollectionFactories.Persons;
using Common.Providers._Series;
using Common.SharedObject;
using Common.SharedObject.Activities;
using Common.SharedObject.Category;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.SharedObject.PersonBases;
using MongoDB.Stub;

namespace Common.Datas
{
    /// <summary>
    /// The stored collections, in the folder that the setting "mongo-data-folder" names.
    /// </summary>
    public class MongoContext
    {
        /// <summary>
        /// Lazy&lt;T&gt; builds the context once, even under concurrent first calls, and the
        /// setting is read only at that moment, so changing it later has no effect while the
        /// process runs.
        /// </summary>
        private static readonly Lazy<MongoContext> LazyInstance = new Lazy<MongoContext>(() => new MongoContext(new DocumentStore(ConfigurationManager.AppSettings["mongo-data-folder"])));

        public static MongoContext Instance => LazyInstance.Value;

        /// <summary>
        /// The named factories add lookups by link or name on top of the base reads, adds, updates
        /// and deletes.
        /// </summary>
        public CinemaCollectionFactory CinemaFactory { get; }
        public PersonCollectionFactory PersonFactory { get; }
        public NewsCollectionFactory NewsCollectionFactory { get; }
        public TrailerCollectionFactory TrailerCollectionFactory { get; }
        public ProjectedMovieCollectionFactory ProjectedMovies { get; }
        public UserConversationCollectionFactory UserConversationFactory { get; }
        public SeriesCollectionFactory SeriesFactory { get; }
        public CommentatorCollectionFactory CommentatorCollectionFactory { get; }
        public ProjectionRoomCollectionFactory ProjectionRoom { get; }
        public CategoryResumCollectionFactory CategoryResumFactory { get; }
        public ContributionMoviesProviderCollectionFactory ContributionMoviesProviderCollectionFactory { get; }
        /// <summary>
        /// These two collections have no own factory and use the generic base as it stands.
        /// </summary>
        public CollectionFactory<SeriesClassification> SeriesClassificationFactory { get; }
        public CollectionFactory<Activity> ActivityFactory { get; }

        /// <summary>
        /// The constructor is private, so Instance is the only way to get a context. The strings
        /// are the collections' names in the store, so renaming one points its factory at a
        /// different collection.
        /// </summary>
        private MongoContext(DocumentStore store)
        {
            CinemaFactory = new CinemaCollectionFactory(store.GetCollection<Cinema>("cinemas"));
            PersonFactory = new PersonCollectionFactory(store.GetCollection<Person>("persons"));
            NewsCollectionFactory = new NewsCollectionFactory(store.GetCollection<News>("news"));
            TrailerCollectionFactory = new TrailerCollectionFactory(store.GetCollection<Trailer>("trailers"));
            ProjectedMovies = new ProjectedMovieCollectionFactory(store.GetCollection<ProjectedMovie>("projectedMovies"));
            UserConversationFactory = new UserConversationCollectionFactory(store.GetCollection<UserConversation>("userConversations"));
            SeriesFactory = new SeriesCollectionFactory(store.GetCollection<Series>("series"));
            CommentatorCollectionFactory = new CommentatorCollectionFactory(store.GetCollection<Commentator>("commentators"));
            ProjectionRoom = new ProjectionRoomCollectionFactory(store.GetCollection<ProjectingRoom>("projectionRooms"));
            CategoryResumFactory = new CategoryResumCollectionFactory(store.GetCollection<CategoryResum>("categoryResums"));
            ContributionMoviesProviderCollectionFactory = new ContributionMoviesProviderCollectionFactory(store.GetCollection<ContributionMoviesProvider>("contributionMoviesProviders"));
            SeriesClassificationFactory = new CollectionFactory<SeriesClassification>(store.GetCollection<SeriesClassification>("seriesClassifications"));
            ActivityFactory = new CollectionFactory<Activity>(store.GetCollection<Activity>("activities"));
        }
    }
}
