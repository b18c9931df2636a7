using Common;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Subscribtions;
using Common.SharedObject.ESeries;
using Common.SharedObject.ENews;
using Common.SharedObject.Filmographies;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Common.SharedObject.Questions;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Common.SharedObject.Critics;
using Common.SharedObject.Category;
using Common.SharedObject.PersonBases.TechnicianMembers;

namespace CineBot.BotService
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "BotService.IBotService")]
    public interface IBotService
    {
        [OperationContract]
        long GetCategoriesCount();

        [OperationContract]
        Task<long> GetCategoriesCountAsync();

        [OperationContract]
        List<CategoryResum> GetCategories();

        [OperationContract]
        Task<List<CategoryResum>> GetCategoriesAsync();

        [OperationContract]
        void AddCategory(List<CategoryResum> categories);

        [OperationContract]
        Task AddCategoryAsync(List<CategoryResum> categories);

        [OperationContract]
        void UpdateCategory(List<CategoryResum> categories);

        [OperationContract]
        Task UpdateCategoryAsync(List<CategoryResum> categories);

        [OperationContract]
        Series GetSeriesByUrl(string link);

        [OperationContract]
        Task<Series> GetSeriesByUrlAsync(string link);

        [OperationContract]
        Series GetSeriesByName(string name);

        [OperationContract]
        Task<Series> GetSeriesByNameAsync(string name);

        [OperationContract]
        Season GetSeasonByUrl(string linkSeason);

        [OperationContract]
        Task<Season> GetSeasonByUrlAsync(string linkSeason);

        [OperationContract]
        int GetSeriesCount();

        [OperationContract]
        Task<int> GetSeriesCountAsync();

        [OperationContract]
        void AddSeries(Series series);

        [OperationContract]
        Task AddSeriesAsync(Series series);

        [OperationContract]
        void UpdateSeries(Series series);

        [OperationContract]
        Task UpdateSeriesAsync(Series series);

        [OperationContract]
        Actor GetTestClass();

        [OperationContract]
        Task<Actor> GetTestClassAsync();

        [OperationContract]
        Person GetPersonByUrl(string link);

        [OperationContract]
        Task<Person> GetPersonByUrlAsync(string link);

        [OperationContract]
        Person GetPersonByName(string name);

        [OperationContract]
        Task<Person> GetPersonByNameAsync(string name);

        [OperationContract]
        void AddPerson(Person person);

        [OperationContract]
        Task AddPersonAsync(Person person);

        [OperationContract]
        void UpdatePerson(Person person);

        [OperationContract]
        Task UpdatePersonAsync(Person person);
        

        [OperationContract]
        List<Person> GetPersonsByNames(List<string> names);

        [OperationContract]
        Task<List<Person>> GetPersonsByNamesAsync(List<string> names);

        [OperationContract]
        List<Person> GetPersons(int start, int offset);

        [OperationContract]
        Task<List<Person>> GetPersonsAsync(int start, int offset);

        [OperationContract]
        List<Person> GetPersonsWithoutPhoto(int start, int offset);

        [OperationContract]
        Task<List<Person>> GetPersonsWithoutPhotoAsync(int start, int offset);

        [OperationContract]
        List<PersonBase> GetPersonFromText(string text);

        [OperationContract]
        Task<List<PersonBase>> GetPersonFromTextAsync(string text);

        [OperationContract]
        void AddCinemaToPersistence(Cinema cinema);

        [OperationContract]
        Task AddCinemaToPersistenceAsync(Cinema cinema);

        [OperationContract]
        void UpdateCineToPersistence(Cinema cinema);

        [OperationContract]
        Task UpdateCineToPersistenceAsync(Cinema cinema);

        [OperationContract]
        Cinema GetCinemaByUrlFromPersistence(string link);

        [OperationContract]
        Task<Cinema> GetCinemaByUrlFromPersistenceAsync(string link);

        [OperationContract]
        List<Cinema> GetCinemaByUrls(List<string> urls);

        [OperationContract]
        Task<List<Cinema>> GetCinemaByUrlsAsync(List<string> urls);

        [OperationContract]
        List<Cinema> GetMoviesProjectedThisWeek();

        [OperationContract]
        Task<List<Cinema>> GetMoviesProjectedThisWeekAsync();

        [OperationContract]
        void AddProjectedMovies(MovieProjectedType type, List<ProjectedMovie> movies);

        [OperationContract]
        Task AddProjectedMoviesAsync(MovieProjectedType type, List<ProjectedMovie> movies);

        [OperationContract]
        void AddCinema(Cinema cinema);

        [OperationContract]
        Task AddCinemaAsync(Cinema cinema);

        [OperationContract]
        void UpdateCinema(Cinema cinema);

        [OperationContract]
        Task UpdateCinemaAsync(Cinema cinema);
        

        [OperationContract]
        Cinema GetCinemaByUrl(string link);

        [OperationContract]
        Task<Cinema> GetCinemaByUrlAsync(string link);

        [OperationContract]
        Cinema GetProjectedCinemaByName(string name);

        [OperationContract]
        Task<Cinema> GetProjectedCinemaByNameAsync(string name);

        [OperationContract]
        List<Cinema> GetCinemasByNames(List<string> names);

        [OperationContract]
        Task<List<Cinema>> GetCinemasByNamesAsync(List<string> names);
        

        [OperationContract]
        List<Cinema> GetCinemasByFilter(List<string> categories, List<string> tags, DateTime startDate, DateTime endDate, List<string> participants, NoteArgumentEnity noteEntity, int start, int offset);

        [OperationContract]
        Task<List<Cinema>> GetCinemasByFilterAsync(List<string> categories, List<string> tags, DateTime startDate, DateTime endDate, List<string> participants, NoteArgumentEnity noteEntity, int start, int offset);

        [OperationContract]
        List<Cinema> GetSuggestedCinemasByFilter(UserConversations user, DateTime startDate, DateTime endDate, List<string> participants, NoteArgumentEnity noteEntity, int start, int offset);
        

        [OperationContract]
        Task<List<Cinema>> GetSuggestedCinemasByFilterAsync(UserConversations user, DateTime startDate, DateTime endDate, List<string> participants, NoteArgumentEnity noteEntity, int start, int offset);

        [OperationContract]
        void SetUserLocation(string senderid, ProviderConversationType type, UserLocation location);

        [OperationContract]
        Task SetUserLocationAsync(string senderid, ProviderConversationType type, UserLocation location);

        [OperationContract]
        [ServiceKnownType(typeof(Data))]
        [ServiceKnownType(typeof(Film))]
        [ServiceKnownType(typeof(CommonEntity))]
        [ServiceKnownType(typeof(List<Award.AwardForPerson>))]
        [ServiceKnownType(typeof(Award.AwardForPerson))]
        [ServiceKnownType(typeof(Award.Award))]
        [ServiceKnownType(typeof(List<AwardItem>))]
        [ServiceKnownType(typeof(AwardItem))]
        [ServiceKnownType(typeof(FilmBase))]
        [ServiceKnownType(typeof(AwardType))]
        [ServiceKnownType(typeof(List<FilmBase>))]
        [ServiceKnownType(typeof(List<Dvd>))]
        [ServiceKnownType(typeof(Dvd))]
        [ServiceKnownType(typeof(List<Video>))]
        [ServiceKnownType(typeof(Video))]
        [ServiceKnownType(typeof(VideoType))]
        [ServiceKnownType(typeof(List<Photo>))]
        [ServiceKnownType(typeof(Photo))]
        [ServiceKnownType(typeof(PhotoType))]
        [ServiceKnownType(typeof(List<Vod>))]
        [ServiceKnownType(typeof(Vod))]
        [ServiceKnownType(typeof(EvaluatedElement))]
        [ServiceKnownType(typeof(List<EvaluatedItem>))]
        [ServiceKnownType(typeof(EvaluatedItem))]
        [ServiceKnownType(typeof(EvaluateElementType))]
        [ServiceKnownType(typeof(FilmStatus))]
        [ServiceKnownType(typeof(List<Award.AwardForFilm>))]
        [ServiceKnownType(typeof(Award.AwardForFilm))]
        [ServiceKnownType(typeof(List<Award.AwardForFilmItem>))]
        [ServiceKnownType(typeof(Award.AwardForFilmItem))]
        [ServiceKnownType(typeof(List<ExternalNote>))]
        [ServiceKnownType(typeof(ExternalNote))]
        [ServiceKnownType(typeof(EvaluatePack))]
        [ServiceKnownType(typeof(List<EvaluatedElement>))]
        [ServiceKnownType(typeof(MovieProjectedType))]
        [ServiceKnownType(typeof(List<ProjectedMovie>))]
        [ServiceKnownType(typeof(ProjectedMovie))]
        [ServiceKnownType(typeof(NoteArgumentEnity))]
        [ServiceKnownType(typeof(NoteOperatorEnum))]
        [ServiceKnownType(typeof(List<Trailer>))]
        [ServiceKnownType(typeof(Trailer))]
        [ServiceKnownType(typeof(List<MoviesToSuggest>))]
        [ServiceKnownType(typeof(MoviesToSuggest))]
        [ServiceKnownType(typeof(List<MoviesToSuggestItem>))]
        [ServiceKnownType(typeof(MoviesToSuggestItem))]
        [ServiceKnownType(typeof(List<Data>))]
        [ServiceKnownType(typeof(Critics.CriticsFromComments))]
        [ServiceKnownType(typeof(Critics.OpinionsOnMovie))]
        [ServiceKnownType(typeof(List<Critics.OpinionsOnMovieItem>))]
        [ServiceKnownType(typeof(Critics.OpinionsOnMovieItem))]
        [ServiceKnownType(typeof(Critics.MovieOpinionEnum))]
        [ServiceKnownType(typeof(Critics.SpectatorCritics))]
        [ServiceKnownType(typeof(List<Critics.CriticNote>))]
        [ServiceKnownType(typeof(Critics.CriticNote))]
        [ServiceKnownType(typeof(List<Critics.EntityCritics>))]
        [ServiceKnownType(typeof(Critics.EntityCritics))]
        [ServiceKnownType(typeof(Common.SharedObject.Conversations.Contacts.UserContactsSystem))]
        [ServiceKnownType(typeof(List<Common.SharedObject.Conversations.Contacts.UserPropagatedItems>))]
        [ServiceKnownType(typeof(Common.SharedObject.Conversations.Contacts.UserPropagatedItems))]
        [ServiceKnownType(typeof(List<Common.SharedObject.Conversations.Contacts.UserPropagatedItem>))]
        [ServiceKnownType(typeof(Common.SharedObject.Conversations.Contacts.UserPropagatedItem))]
        [ServiceKnownType(typeof(Common.SharedObject.Conversations.Contacts.UserPropagatedItemState))]
        [ServiceKnownType(typeof(Common.SharedObject.Conversations.Contacts.UserBookedItems))]
        [ServiceKnownType(typeof(List<Common.SharedObject.Conversations.Contacts.MovieProjectedBooked>))]
        [ServiceKnownType(typeof(Common.SharedObject.Conversations.Contacts.MovieProjectedBooked))]
        [ServiceKnownType(typeof(Common.SharedObject.Conversations.Contacts.UserSeanceChoosed))]
        [ServiceKnownType(typeof(UserConversations))]
        [ServiceKnownType(typeof(ElementLikedEntities))]
        [ServiceKnownType(typeof(ElementsSystemLikedBase))]
        [ServiceKnownType(typeof(List<ElementLiked>))]
        [ServiceKnownType(typeof(ElementLiked))]
        [ServiceKnownType(typeof(ElementBaseLiked))]
        [ServiceKnownType(typeof(EmailEntity))]
        [ServiceKnownType(typeof(ProviderConversations))]
        [ServiceKnownType(typeof(List<ConversationItem>))]
        [ServiceKnownType(typeof(ConversationParticipantType))]
        [ServiceKnownType(typeof(ConversationType))]
        [ServiceKnownType(typeof(ProviderConversationType))]
        [ServiceKnownType(typeof(MovieLikedEntities))]
        [ServiceKnownType(typeof(List<MovieLiked>))]
        [ServiceKnownType(typeof(MovieLiked))]
        [ServiceKnownType(typeof(FilmLikedEvaluatePack))]
        [ServiceKnownType(typeof(List<FilmItemLiked>))]
        [ServiceKnownType(typeof(FilmItemLiked))]
        [ServiceKnownType(typeof(List<RoleLiked>))]
        [ServiceKnownType(typeof(RoleLiked))]
        [ServiceKnownType(typeof(List<FilmLikedStatusHistoricalItem>))]
        [ServiceKnownType(typeof(FilmLikedStatusHistoricalItem))]
        [ServiceKnownType(typeof(List<UserMovieToRemindModel>))]
        [ServiceKnownType(typeof(UserMovieToRemindModel))]
        [ServiceKnownType(typeof(UserMovieToRemindStatus))]
        [ServiceKnownType(typeof(UserMovieToRemindSetterType))]
        [ServiceKnownType(typeof(NavigateSession))]
        [ServiceKnownType(typeof(List<NavigateSessionItem>))]
        [ServiceKnownType(typeof(NavigateSessionItem))]
        [ServiceKnownType(typeof(PersonLikedEntities))]
        [ServiceKnownType(typeof(List<PersonLiked>))]
        [ServiceKnownType(typeof(PersonLiked))]
        [ServiceKnownType(typeof(List<FavoriteProjectionRoom>))]
        [ServiceKnownType(typeof(FavoriteProjectionRoom))]
        [ServiceKnownType(typeof(UserLocation))]
        [ServiceKnownType(typeof(Location))]
        [ServiceKnownType(typeof(List<UserConversations>))]
        [ServiceKnownType(typeof(List<QuestionOnTagMovies>))]
        [ServiceKnownType(typeof(QuestionOnTagMovies))]
        [ServiceKnownType(typeof(Question))]
        [ServiceKnownType(typeof(List<CategoryResum>))]
        [ServiceKnownType(typeof(CategoryResum))]
        [ServiceKnownType(typeof(List<News>))]
        [ServiceKnownType(typeof(News))]
        [ServiceKnownType(typeof(NewsProviderType))]
        [ServiceKnownType(typeof(NewsType))]
        [ServiceKnownType(typeof(List<ArtisticSupervisor>))]
        [ServiceKnownType(typeof(ArtisticSupervisor))]
        [ServiceKnownType(typeof(List<TechnicianMembers.CastingDirector>))]
        [ServiceKnownType(typeof(TechnicianMembers.CastingDirector))]
        [ServiceKnownType(typeof(Cinema))]
        [ServiceKnownType(typeof(List<Cinema>))]
        [ServiceKnownType(typeof(List<string>))]
        [ServiceKnownType(typeof(Series))]
        [ServiceKnownType(typeof(List<Channel>))]
        [ServiceKnownType(typeof(Channel))]
        [ServiceKnownType(typeof(List<Season>))]
        [ServiceKnownType(typeof(Season))]
        [ServiceKnownType(typeof(List<Episode>))]
        [ServiceKnownType(typeof(Episode))]
        [ServiceKnownType(typeof(List<Creator>))]
        [ServiceKnownType(typeof(Creator))]
        [ServiceKnownType(typeof(PersonBase))]
        [ServiceKnownType(typeof(Writer))]
        [ServiceKnownType(typeof(Producer))]
        [ServiceKnownType(typeof(Director))]
        [ServiceKnownType(typeof(Actor))]
        [ServiceKnownType(typeof(List<Actor>))]
        [ServiceKnownType(typeof(List<Director>))]
        [ServiceKnownType(typeof(List<Producer>))]
        [ServiceKnownType(typeof(TechnicianMember))]
        [ServiceKnownType(typeof(List<Writer>))]
        [ServiceKnownType(typeof(List<PersonBase>))]
        [ServiceKnownType(typeof(Commentator))]
        [ServiceKnownType(typeof(List<Commentator>))]
        [ServiceKnownType(typeof(List<FilmographyItem>))]
        [ServiceKnownType(typeof(FilmographyItem))]
        [ServiceKnownType(typeof(List<FilmographyItemChild>))]
        [ServiceKnownType(typeof(FilmographyItemChild))]
        [ServiceKnownType(typeof(FilmographyChildLabelType))]
        [ServiceKnownType(typeof(FilmographyType))]
        [ServiceKnownType(typeof(CategoryBase))]
        [ServiceKnownType(typeof(List<CategoryBase>))]
        [ServiceKnownType(typeof(List<ChiefEditor>))]
        [ServiceKnownType(typeof(ChiefEditor))]
        [ServiceKnownType(typeof(List<PhotographicDirector>))]
        [ServiceKnownType(typeof(PhotographicDirector))]
        [ServiceKnownType(typeof(List<ProductionDesigner>))]
        [ServiceKnownType(typeof(ProductionDesigner))]
        [ServiceKnownType(typeof(List<Wardrobe>))]
        [ServiceKnownType(typeof(Wardrobe))]
        [ServiceKnownType(typeof(SubscribtionItems))]
        [ServiceKnownType(typeof(List<ProjectingDay>))]
        [ServiceKnownType(typeof(ProjectingDay))]
        [ServiceKnownType(typeof(List<ProjectingRoom>))]
        [ServiceKnownType(typeof(ProjectingRoom))]
        [ServiceKnownType(typeof(List<ProjectingFormat>))]
        [ServiceKnownType(typeof(ProjectingFormat))]
        [ServiceKnownType(typeof(List<Seance>))]
        [ServiceKnownType(typeof(Seance))]
        [ServiceKnownType(typeof(Person))]
        [ServiceKnownType(typeof(List<Person>))]
        void AddUserConversation(string senderId, ProviderConversationType type, ConversationItem conversation);

        [OperationContract]
        Task AddUserConversationAsync(string senderId, ProviderConversationType type, ConversationItem conversation);

        [OperationContract]
        List<ConversationItem> GetPreviousConversations(string senderId,  ProviderConversationType type, int offset);

        [OperationContract]
        Task<List<ConversationItem>> GetPreviousConversationsAsync(string senderId, ProviderConversationType type, int offset);

        [OperationContract]
        UserConversations GetUserConversationsBySenderId(string senderId, ProviderConversationType type);

        [OperationContract]
        Task<UserConversations> GetUserConversationsBySenderIdAsync(string senderId, ProviderConversationType type);

        [OperationContract]
        void UpdateUserConversation(UserConversations user);

        [OperationContract]
        Task UpdateUserConversationAsync(UserConversations user);

        [OperationContract]
        List<UserConversations> GetUserByNames(string term);

        [OperationContract]
        Task<List<UserConversations>> GetUserByNamesAsync(string term);

        [OperationContract]
        UserConversations GetUserByUserId(string userid);

        [OperationContract]
        Task<UserConversations> GetUserByUserIdAsync(string userid);

        [OperationContract]
        List<UserConversations> GetUserConversations(int start, int offset);

        [OperationContract]
        Task<List<UserConversations>> GetUserConversationsAsync(int start, int offset);

        [OperationContract]
        void AddCommentator(Commentator commentator);

        [OperationContract]
        Task AddCommentatorAsync(Commentator commentator);

        [OperationContract]
        void UpdateCommentator(Commentator commentator);

        [OperationContract]
        Task UpdateCommentatorAsync(Commentator commentator);

        [OperationContract]
        Commentator GetCommentatorByLink(string link);

        [OperationContract]
        Task<Commentator> GetCommentatorByLinkAsync(string link);

        [OperationContract]
        void AddCommentators(List<Commentator> commentators);

        [OperationContract]
        Task AddCommentatorsAsync(List<Commentator> commentators);

        [OperationContract]
        List<string> GetTagsByProviders(string movieName, string year);

        [OperationContract]
        Task<List<string>> GetTagsByProvidersAsync(string movieName, string year);

        [OperationContract]
        List<QuestionOnTagMovies> GetQuestionOnTagMovies(int start, int offset);

        [OperationContract]
        Task<List<QuestionOnTagMovies>> GetQuestionOnTagMoviesAsync(int start, int offset);

        [OperationContract]
        List<Trailer> GetTrailers(int start, int offset);

        [OperationContract]
        Task<List<Trailer>> GetTrailersAsync(int start, int offset);

        [OperationContract]
        void AddTrailers(List<Trailer> trailers);

        [OperationContract]
        Task AddTrailersAsync(List<Trailer> trailers);

        [OperationContract]
        List<News> GetNews(int start, int offset);

        [OperationContract]
        Task<List<News>> GetNewsAsync(int start, int offset);

        [OperationContract]
        void AddNews(List<News> news);

        [OperationContract]
        Task AddNewsAsync(List<News> news);

        [OperationContract]
        List<MoviesToSuggest> GetMoviesToSuggest(int start, int offset);

        [OperationContract]
        Task<List<MoviesToSuggest>> GetMoviesToSuggestAsync(int start, int offset);

        [OperationContract]
        void AddMoviesToSuggest(List<MoviesToSuggest> moviesToSuggest);

        [OperationContract]
        Task AddMoviesToSuggestAsync(List<MoviesToSuggest> moviesToSuggest);

        [OperationContract]
        void SetUpMoviesToSuggestToCompilable(string userid);
        
        [OperationContract]
        Task SetUpMoviesToSuggestToCompilableAsync(string userid);

        [OperationContract]
        bool ReadyToSetupCompilableState(string userid);

        [OperationContract]
        Task<bool> ReadyToSetupCompilableStateAsync(string userid);

        [OperationContract]
        List<ProjectingRoom> GetProjectionRooms(int start, int offset);

        [OperationContract]
        Task<List<ProjectingRoom>> GetProjectionRoomsAsync(int start, int offset);

        [OperationContract]
        void AddProjectionRoom(ProjectingRoom room);

        [OperationContract]
        Task AddProjectionRoomAsync(ProjectingRoom room);

        [OperationContract]
        void UpdateProjectionRoom(ProjectingRoom room);

        [OperationContract]
        Task UpdateProjectionRoomAsync(ProjectingRoom room);

        [OperationContract]
        List<ProjectingRoom> GetProjectionRoomsByNames(List<string> names);

        [OperationContract]
        Task<List<ProjectingRoom>> GetProjectionRoomsByNamesAsync(List<string> names);

        [OperationContract]
        ProjectingRoom GetProjectionRoom(string name);

        [OperationContract]
        Task<ProjectingRoom> GetProjectionRoomAsync(string name);

        [OperationContract]
        List<Data> Search(string name);

        [OperationContract]
        Task<List<Data>> SearchAsync(string name);

        [OperationContract]
        int GetUsersCount();

        [OperationContract]
        Task<int> GetUsersCountAsync();

        [OperationContract]
        List<UserConversations> GetUsersAsContact(List<string> userids);

        [OperationContract]
        Task<List<UserConversations>> GetUsersAsContactAsync(List<string> userids);

        [OperationContract]
        bool UserExistByEmail(string email);

        [OperationContract]
        Task<bool> UserExistByEmailAsync(string email);

        [OperationContract]
        UserConversations GetUserByEmail(string email);

        [OperationContract]
        Task<UserConversations> GetUserByEmailAsync(string email);

        [OperationContract]
        List<UserConversations> GetUsersByEmails(List<string> emails);

        [OperationContract]
        Task<List<UserConversations>> GetUsersByEmailsAsync(List<string> emails);
    }
}
