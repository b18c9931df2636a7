using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace CineBot.BotService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BotServiceClient : System.ServiceModel.ClientBase<IBotService>, IBotService
    {

        public BotServiceClient()
        {
        }

        public BotServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public BotServiceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public BotServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public BotServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public long GetCategoriesCount()
        {
            return base.Channel.GetCategoriesCount();
        }

        public System.Threading.Tasks.Task<long> GetCategoriesCountAsync()
        {
            return base.Channel.GetCategoriesCountAsync();
        }

        public System.Collections.Generic.List<Common.SharedObject.Category.CategoryResum> GetCategories()
        {
            return base.Channel.GetCategories();
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Category.CategoryResum>> GetCategoriesAsync()
        {
            return base.Channel.GetCategoriesAsync();
        }

        public void AddCategory(System.Collections.Generic.List<Common.SharedObject.Category.CategoryResum> categories)
        {
            base.Channel.AddCategory(categories);
        }

        public System.Threading.Tasks.Task AddCategoryAsync(System.Collections.Generic.List<Common.SharedObject.Category.CategoryResum> categories)
        {
            return base.Channel.AddCategoryAsync(categories);
        }

        public void UpdateCategory(System.Collections.Generic.List<Common.SharedObject.Category.CategoryResum> categories)
        {
            base.Channel.UpdateCategory(categories);
        }

        public System.Threading.Tasks.Task UpdateCategoryAsync(System.Collections.Generic.List<Common.SharedObject.Category.CategoryResum> categories)
        {
            return base.Channel.UpdateCategoryAsync(categories);
        }

        public Common.SharedObject.ESeries.Series GetSeriesByUrl(string link)
        {
            return base.Channel.GetSeriesByUrl(link);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.ESeries.Series> GetSeriesByUrlAsync(string link)
        {
            return base.Channel.GetSeriesByUrlAsync(link);
        }

        public Common.SharedObject.ESeries.Series GetSeriesByName(string name)
        {
            return base.Channel.GetSeriesByName(name);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.ESeries.Series> GetSeriesByNameAsync(string name)
        {
            return base.Channel.GetSeriesByNameAsync(name);
        }

        public Common.SharedObject.ESeries.Season GetSeasonByUrl(string linkSeason)
        {
            return base.Channel.GetSeasonByUrl(linkSeason);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.ESeries.Season> GetSeasonByUrlAsync(string linkSeason)
        {
            return base.Channel.GetSeasonByUrlAsync(linkSeason);
        }

        public int GetSeriesCount()
        {
            return base.Channel.GetSeriesCount();
        }

        public System.Threading.Tasks.Task<int> GetSeriesCountAsync()
        {
            return base.Channel.GetSeriesCountAsync();
        }

        public void AddSeries(Common.SharedObject.ESeries.Series series)
        {
            base.Channel.AddSeries(series);
        }

        public System.Threading.Tasks.Task AddSeriesAsync(Common.SharedObject.ESeries.Series series)
        {
            return base.Channel.AddSeriesAsync(series);
        }

        public void UpdateSeries(Common.SharedObject.ESeries.Series series)
        {
            base.Channel.UpdateSeries(series);
        }

        public System.Threading.Tasks.Task UpdateSeriesAsync(Common.SharedObject.ESeries.Series series)
        {
            return base.Channel.UpdateSeriesAsync(series);
        }

        public Common.SharedObject.PersonBases.Actor GetTestClass()
        {
            return base.Channel.GetTestClass();
        }

        public System.Threading.Tasks.Task<Common.SharedObject.PersonBases.Actor> GetTestClassAsync()
        {
            return base.Channel.GetTestClassAsync();
        }

        public Common.SharedObject.Persons.Person GetPersonByUrl(string link)
        {
            return base.Channel.GetPersonByUrl(link);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.Persons.Person> GetPersonByUrlAsync(string link)
        {
            return base.Channel.GetPersonByUrlAsync(link);
        }

        public Common.SharedObject.Persons.Person GetPersonByName(string name)
        {
            return base.Channel.GetPersonByName(name);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.Persons.Person> GetPersonByNameAsync(string name)
        {
            return base.Channel.GetPersonByNameAsync(name);
        }

        public void AddPerson(Common.SharedObject.Persons.Person person)
        {
            base.Channel.AddPerson(person);
        }

        public System.Threading.Tasks.Task AddPersonAsync(Common.SharedObject.Persons.Person person)
        {
            return base.Channel.AddPersonAsync(person);
        }

        public void UpdatePerson(Common.SharedObject.Persons.Person person)
        {
            base.Channel.UpdatePerson(person);
        }

        public System.Threading.Tasks.Task UpdatePersonAsync(Common.SharedObject.Persons.Person person)
        {
            return base.Channel.UpdatePersonAsync(person);
        }

        public System.Collections.Generic.List<Common.SharedObject.Persons.Person> GetPersonsByNames(System.Collections.Generic.List<string> names)
        {
            return base.Channel.GetPersonsByNames(names);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Persons.Person>> GetPersonsByNamesAsync(System.Collections.Generic.List<string> names)
        {
            return base.Channel.GetPersonsByNamesAsync(names);
        }

        public System.Collections.Generic.List<Common.SharedObject.Persons.Person> GetPersons(int start, int offset)
        {
            return base.Channel.GetPersons(start, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Persons.Person>> GetPersonsAsync(int start, int offset)
        {
            return base.Channel.GetPersonsAsync(start, offset);
        }

        public System.Collections.Generic.List<Common.SharedObject.Persons.Person> GetPersonsWithoutPhoto(int start, int offset)
        {
            return base.Channel.GetPersonsWithoutPhoto(start, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Persons.Person>> GetPersonsWithoutPhotoAsync(int start, int offset)
        {
            return base.Channel.GetPersonsWithoutPhotoAsync(start, offset);
        }

        public System.Collections.Generic.List<Common.SharedObject.PersonBases.PersonBase> GetPersonFromText(string text)
        {
            return base.Channel.GetPersonFromText(text);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.PersonBases.PersonBase>> GetPersonFromTextAsync(string text)
        {
            return base.Channel.GetPersonFromTextAsync(text);
        }

        public void AddCinemaToPersistence(Common.SharedObject.Cinemas.Cinema cinema)
        {
            base.Channel.AddCinemaToPersistence(cinema);
        }

        public System.Threading.Tasks.Task AddCinemaToPersistenceAsync(Common.SharedObject.Cinemas.Cinema cinema)
        {
            return base.Channel.AddCinemaToPersistenceAsync(cinema);
        }

        public void UpdateCineToPersistence(Common.SharedObject.Cinemas.Cinema cinema)
        {
            base.Channel.UpdateCineToPersistence(cinema);
        }

        public System.Threading.Tasks.Task UpdateCineToPersistenceAsync(Common.SharedObject.Cinemas.Cinema cinema)
        {
            return base.Channel.UpdateCineToPersistenceAsync(cinema);
        }

        public Common.SharedObject.Cinemas.Cinema GetCinemaByUrlFromPersistence(string link)
        {
            return base.Channel.GetCinemaByUrlFromPersistence(link);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.Cinemas.Cinema> GetCinemaByUrlFromPersistenceAsync(string link)
        {
            return base.Channel.GetCinemaByUrlFromPersistenceAsync(link);
        }

        public System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema> GetCinemaByUrls(System.Collections.Generic.List<string> urls)
        {
            return base.Channel.GetCinemaByUrls(urls);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema>> GetCinemaByUrlsAsync(System.Collections.Generic.List<string> urls)
        {
            return base.Channel.GetCinemaByUrlsAsync(urls);
        }

        public System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema> GetMoviesProjectedThisWeek()
        {
            return base.Channel.GetMoviesProjectedThisWeek();
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema>> GetMoviesProjectedThisWeekAsync()
        {
            return base.Channel.GetMoviesProjectedThisWeekAsync();
        }

        public void AddProjectedMovies(Common.SharedObject.MovieProjectedType type, System.Collections.Generic.List<Common.SharedObject.ProjectedMovie> movies)
        {
            base.Channel.AddProjectedMovies(type, movies);
        }

        public System.Threading.Tasks.Task AddProjectedMoviesAsync(Common.SharedObject.MovieProjectedType type, System.Collections.Generic.List<Common.SharedObject.ProjectedMovie> movies)
        {
            return base.Channel.AddProjectedMoviesAsync(type, movies);
        }

        public void AddCinema(Common.SharedObject.Cinemas.Cinema cinema)
        {
            base.Channel.AddCinema(cinema);
        }

        public System.Threading.Tasks.Task AddCinemaAsync(Common.SharedObject.Cinemas.Cinema cinema)
        {
            return base.Channel.AddCinemaAsync(cinema);
        }

        public void UpdateCinema(Common.SharedObject.Cinemas.Cinema cinema)
        {
            base.Channel.UpdateCinema(cinema);
        }

        public System.Threading.Tasks.Task UpdateCinemaAsync(Common.SharedObject.Cinemas.Cinema cinema)
        {
            return base.Channel.UpdateCinemaAsync(cinema);
        }

        public Common.SharedObject.Cinemas.Cinema GetCinemaByUrl(string link)
        {
            return base.Channel.GetCinemaByUrl(link);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.Cinemas.Cinema> GetCinemaByUrlAsync(string link)
        {
            return base.Channel.GetCinemaByUrlAsync(link);
        }

        public Common.SharedObject.Cinemas.Cinema GetProjectedCinemaByName(string name)
        {
            return base.Channel.GetProjectedCinemaByName(name);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.Cinemas.Cinema> GetProjectedCinemaByNameAsync(string name)
        {
            return base.Channel.GetProjectedCinemaByNameAsync(name);
        }

        public System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema> GetCinemasByNames(System.Collections.Generic.List<string> names)
        {
            return base.Channel.GetCinemasByNames(names);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema>> GetCinemasByNamesAsync(System.Collections.Generic.List<string> names)
        {
            return base.Channel.GetCinemasByNamesAsync(names);
        }

        public System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema> GetCinemasByFilter(System.Collections.Generic.List<string> categories, System.Collections.Generic.List<string> tags, System.DateTime startDate, System.DateTime endDate, System.Collections.Generic.List<string> participants, Common.SharedObject.NoteArgumentEnity noteEntity, int start, int offset)
        {
            return base.Channel.GetCinemasByFilter(categories, tags, startDate, endDate, participants, noteEntity, start, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema>> GetCinemasByFilterAsync(System.Collections.Generic.List<string> categories, System.Collections.Generic.List<string> tags, System.DateTime startDate, System.DateTime endDate, System.Collections.Generic.List<string> participants, Common.SharedObject.NoteArgumentEnity noteEntity, int start, int offset)
        {
            return base.Channel.GetCinemasByFilterAsync(categories, tags, startDate, endDate, participants, noteEntity, start, offset);
        }

        public System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema> GetSuggestedCinemasByFilter(Common.SharedObject.Conversations.UserConversations user, System.DateTime startDate, System.DateTime endDate, System.Collections.Generic.List<string> participants, Common.SharedObject.NoteArgumentEnity noteEntity, int start, int offset)
        {
            return base.Channel.GetSuggestedCinemasByFilter(user, startDate, endDate, participants, noteEntity, start, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema>> GetSuggestedCinemasByFilterAsync(Common.SharedObject.Conversations.UserConversations user, System.DateTime startDate, System.DateTime endDate, System.Collections.Generic.List<string> participants, Common.SharedObject.NoteArgumentEnity noteEntity, int start, int offset)
        {
            return base.Channel.GetSuggestedCinemasByFilterAsync(user, startDate, endDate, participants, noteEntity, start, offset);
        }

        public void SetUserLocation(string senderid, Common.SharedObject.Conversations.ProviderConversationType type, Common.SharedObject.Conversations.UserLocation location)
        {
            base.Channel.SetUserLocation(senderid, type, location);
        }

        public System.Threading.Tasks.Task SetUserLocationAsync(string senderid, Common.SharedObject.Conversations.ProviderConversationType type, Common.SharedObject.Conversations.UserLocation location)
        {
            return base.Channel.SetUserLocationAsync(senderid, type, location);
        }

        public void AddUserConversation(string senderId, Common.SharedObject.Conversations.ProviderConversationType type, Common.SharedObject.Conversations.ConversationItem conversation)
        {
            base.Channel.AddUserConversation(senderId, type, conversation);
        }

        public System.Threading.Tasks.Task AddUserConversationAsync(string senderId, Common.SharedObject.Conversations.ProviderConversationType type, Common.SharedObject.Conversations.ConversationItem conversation)
        {
            return base.Channel.AddUserConversationAsync(senderId, type, conversation);
        }

        public System.Collections.Generic.List<Common.SharedObject.Conversations.ConversationItem> GetPreviousConversations(string senderId, Common.SharedObject.Conversations.ProviderConversationType type, int offset)
        {
            return base.Channel.GetPreviousConversations(senderId, type, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Conversations.ConversationItem>> GetPreviousConversationsAsync(string senderId, Common.SharedObject.Conversations.ProviderConversationType type, int offset)
        {
            return base.Channel.GetPreviousConversationsAsync(senderId, type, offset);
        }

        public Common.SharedObject.Conversations.UserConversations GetUserConversationsBySenderId(string senderId, Common.SharedObject.Conversations.ProviderConversationType type)
        {
            return base.Channel.GetUserConversationsBySenderId(senderId, type);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.Conversations.UserConversations> GetUserConversationsBySenderIdAsync(string senderId, Common.SharedObject.Conversations.ProviderConversationType type)
        {
            return base.Channel.GetUserConversationsBySenderIdAsync(senderId, type);
        }

        public void UpdateUserConversation(Common.SharedObject.Conversations.UserConversations user)
        {
            base.Channel.UpdateUserConversation(user);
        }

        public System.Threading.Tasks.Task UpdateUserConversationAsync(Common.SharedObject.Conversations.UserConversations user)
        {
            return base.Channel.UpdateUserConversationAsync(user);
        }

        public System.Collections.Generic.List<Common.SharedObject.Conversations.UserConversations> GetUserByNames(string term)
        {
            return base.Channel.GetUserByNames(term);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Conversations.UserConversations>> GetUserByNamesAsync(string term)
        {
            return base.Channel.GetUserByNamesAsync(term);
        }

        public Common.SharedObject.Conversations.UserConversations GetUserByUserId(string userid)
        {
            return base.Channel.GetUserByUserId(userid);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.Conversations.UserConversations> GetUserByUserIdAsync(string userid)
        {
            return base.Channel.GetUserByUserIdAsync(userid);
        }

        public System.Collections.Generic.List<Common.SharedObject.Conversations.UserConversations> GetUserConversations(int start, int offset)
        {
            return base.Channel.GetUserConversations(start, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Conversations.UserConversations>> GetUserConversationsAsync(int start, int offset)
        {
            return base.Channel.GetUserConversationsAsync(start, offset);
        }

        public void AddCommentator(Common.SharedObject.PersonBases.Commentator commentator)
        {
            base.Channel.AddCommentator(commentator);
        }

        public System.Threading.Tasks.Task AddCommentatorAsync(Common.SharedObject.PersonBases.Commentator commentator)
        {
            return base.Channel.AddCommentatorAsync(commentator);
        }

        public void UpdateCommentator(Common.SharedObject.PersonBases.Commentator commentator)
        {
            base.Channel.UpdateCommentator(commentator);
        }

        public System.Threading.Tasks.Task UpdateCommentatorAsync(Common.SharedObject.PersonBases.Commentator commentator)
        {
            return base.Channel.UpdateCommentatorAsync(commentator);
        }

        public Common.SharedObject.PersonBases.Commentator GetCommentatorByLink(string link)
        {
            return base.Channel.GetCommentatorByLink(link);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.PersonBases.Commentator> GetCommentatorByLinkAsync(string link)
        {
            return base.Channel.GetCommentatorByLinkAsync(link);
        }

        public void AddCommentators(System.Collections.Generic.List<Common.SharedObject.PersonBases.Commentator> commentators)
        {
            base.Channel.AddCommentators(commentators);
        }

        public System.Threading.Tasks.Task AddCommentatorsAsync(System.Collections.Generic.List<Common.SharedObject.PersonBases.Commentator> commentators)
        {
            return base.Channel.AddCommentatorsAsync(commentators);
        }

        public System.Collections.Generic.List<string> GetTagsByProviders(string movieName, string year)
        {
            return base.Channel.GetTagsByProviders(movieName, year);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetTagsByProvidersAsync(string movieName, string year)
        {
            return base.Channel.GetTagsByProvidersAsync(movieName, year);
        }

        public System.Collections.Generic.List<Common.SharedObject.Questions.QuestionOnTagMovies> GetQuestionOnTagMovies(int start, int offset)
        {
            return base.Channel.GetQuestionOnTagMovies(start, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Questions.QuestionOnTagMovies>> GetQuestionOnTagMoviesAsync(int start, int offset)
        {
            return base.Channel.GetQuestionOnTagMoviesAsync(start, offset);
        }

        public System.Collections.Generic.List<Common.SharedObject.Cinemas.Trailer> GetTrailers(int start, int offset)
        {
            return base.Channel.GetTrailers(start, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Cinemas.Trailer>> GetTrailersAsync(int start, int offset)
        {
            return base.Channel.GetTrailersAsync(start, offset);
        }

        public void AddTrailers(System.Collections.Generic.List<Common.SharedObject.Cinemas.Trailer> trailers)
        {
            base.Channel.AddTrailers(trailers);
        }

        public System.Threading.Tasks.Task AddTrailersAsync(System.Collections.Generic.List<Common.SharedObject.Cinemas.Trailer> trailers)
        {
            return base.Channel.AddTrailersAsync(trailers);
        }

        public System.Collections.Generic.List<Common.SharedObject.ENews.News> GetNews(int start, int offset)
        {
            return base.Channel.GetNews(start, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.ENews.News>> GetNewsAsync(int start, int offset)
        {
            return base.Channel.GetNewsAsync(start, offset);
        }

        public void AddNews(System.Collections.Generic.List<Common.SharedObject.ENews.News> news)
        {
            base.Channel.AddNews(news);
        }

        public System.Threading.Tasks.Task AddNewsAsync(System.Collections.Generic.List<Common.SharedObject.ENews.News> news)
        {
            return base.Channel.AddNewsAsync(news);
        }

        public System.Collections.Generic.List<Common.SharedObject.MoviesToSuggest> GetMoviesToSuggest(int start, int offset)
        {
            return base.Channel.GetMoviesToSuggest(start, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.MoviesToSuggest>> GetMoviesToSuggestAsync(int start, int offset)
        {
            return base.Channel.GetMoviesToSuggestAsync(start, offset);
        }

        public void AddMoviesToSuggest(System.Collections.Generic.List<Common.SharedObject.MoviesToSuggest> moviesToSuggest)
        {
            base.Channel.AddMoviesToSuggest(moviesToSuggest);
        }

        public System.Threading.Tasks.Task AddMoviesToSuggestAsync(System.Collections.Generic.List<Common.SharedObject.MoviesToSuggest> moviesToSuggest)
        {
            return base.Channel.AddMoviesToSuggestAsync(moviesToSuggest);
        }

        public void SetUpMoviesToSuggestToCompilable(string userid)
        {
            base.Channel.SetUpMoviesToSuggestToCompilable(userid);
        }

        public System.Threading.Tasks.Task SetUpMoviesToSuggestToCompilableAsync(string userid)
        {
            return base.Channel.SetUpMoviesToSuggestToCompilableAsync(userid);
        }

        public bool ReadyToSetupCompilableState(string userid)
        {
            return base.Channel.ReadyToSetupCompilableState(userid);
        }

        public System.Threading.Tasks.Task<bool> ReadyToSetupCompilableStateAsync(string userid)
        {
            return base.Channel.ReadyToSetupCompilableStateAsync(userid);
        }

        public System.Collections.Generic.List<Common.SharedObject.Cinemas.ProjectingRoom> GetProjectionRooms(int start, int offset)
        {
            return base.Channel.GetProjectionRooms(start, offset);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Cinemas.ProjectingRoom>> GetProjectionRoomsAsync(int start, int offset)
        {
            return base.Channel.GetProjectionRoomsAsync(start, offset);
        }

        public void AddProjectionRoom(Common.SharedObject.Cinemas.ProjectingRoom room)
        {
            base.Channel.AddProjectionRoom(room);
        }

        public System.Threading.Tasks.Task AddProjectionRoomAsync(Common.SharedObject.Cinemas.ProjectingRoom room)
        {
            return base.Channel.AddProjectionRoomAsync(room);
        }

        public void UpdateProjectionRoom(Common.SharedObject.Cinemas.ProjectingRoom room)
        {
            base.Channel.UpdateProjectionRoom(room);
        }

        public System.Threading.Tasks.Task UpdateProjectionRoomAsync(Common.SharedObject.Cinemas.ProjectingRoom room)
        {
            return base.Channel.UpdateProjectionRoomAsync(room);
        }

        public System.Collections.Generic.List<Common.SharedObject.Cinemas.ProjectingRoom> GetProjectionRoomsByNames(System.Collections.Generic.List<string> names)
        {
            return base.Channel.GetProjectionRoomsByNames(names);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Cinemas.ProjectingRoom>> GetProjectionRoomsByNamesAsync(System.Collections.Generic.List<string> names)
        {
            return base.Channel.GetProjectionRoomsByNamesAsync(names);
        }

        public Common.SharedObject.Cinemas.ProjectingRoom GetProjectionRoom(string name)
        {
            return base.Channel.GetProjectionRoom(name);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.Cinemas.ProjectingRoom> GetProjectionRoomAsync(string name)
        {
            return base.Channel.GetProjectionRoomAsync(name);
        }

        public System.Collections.Generic.List<Common.SharedObject.Data> Search(string name)
        {
            return base.Channel.Search(name);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Data>> SearchAsync(string name)
        {
            return base.Channel.SearchAsync(name);
        }

        public int GetUsersCount()
        {
            return base.Channel.GetUsersCount();
        }

        public System.Threading.Tasks.Task<int> GetUsersCountAsync()
        {
            return base.Channel.GetUsersCountAsync();
        }

        public System.Collections.Generic.List<Common.SharedObject.Conversations.UserConversations> GetUsersAsContact(System.Collections.Generic.List<string> userids)
        {
            return base.Channel.GetUsersAsContact(userids);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Conversations.UserConversations>> GetUsersAsContactAsync(System.Collections.Generic.List<string> userids)
        {
            return base.Channel.GetUsersAsContactAsync(userids);
        }

        public bool UserExistByEmail(string email)
        {
            return base.Channel.UserExistByEmail(email);
        }

        public System.Threading.Tasks.Task<bool> UserExistByEmailAsync(string email)
        {
            return base.Channel.UserExistByEmailAsync(email);
        }

        public Common.SharedObject.Conversations.UserConversations GetUserByEmail(string email)
        {
            return base.Channel.GetUserByEmail(email);
        }

        public System.Threading.Tasks.Task<Common.SharedObject.Conversations.UserConversations> GetUserByEmailAsync(string email)
        {
            return base.Channel.GetUserByEmailAsync(email);
        }

        public System.Collections.Generic.List<Common.SharedObject.Conversations.UserConversations> GetUsersByEmails(System.Collections.Generic.List<string> emails)
        {
            return base.Channel.GetUsersByEmails(emails);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.List<Common.SharedObject.Conversations.UserConversations>> GetUsersByEmailsAsync(System.Collections.Generic.List<string> emails)
        {
            return base.Channel.GetUsersByEmailsAsync(emails);
        }
    }

}
