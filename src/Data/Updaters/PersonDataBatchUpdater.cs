/*
 * Keeps stored person data current and fills missing person ids in records that point to a person
 * by link. PersonDataBatchUpdater re-reads each person whose ParsedDate is more than seven days
 * old, rebuilds it through the given WebDriver and saves it. PersonIdTransmetor walks every stored
 * person and copies its Id into movie participants, user movie roles and news persons whose link
 * matches. Each class's private constructor sets up its data access, and the public logger
 * constructor chains to it, so callers supply only the logger.
 */
using System;
using System.Data;
using System.Linq;
using CineBot.Parser.Builders.AllocinePersonBuilders;
using Common.Containers;
using Common.Providers.Persons;
using Common.Updaters.Persons;
using Common.Updaters._Series;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Data.Updaters
{
    public class PersonDataBatchUpdater : IPersonDataBatchUpdater
    {
        private readonly IPersonsProvider _personsProvider;
        private readonly IProviderLogger _logger;
        
        /// <summary>
        /// Chained from the public constructor, so the persons provider always comes from the
        /// common container, whichever logger is passed.
        /// </summary>
        private PersonDataBatchUpdater()
        {
            _personsProvider = UnityContainerCommon.GetContainer().Resolve<IPersonsProvider>();
        }
        public PersonDataBatchUpdater(IProviderLogger logger):this()
        {
            _logger = logger;
        }
        /// <summary>
        /// A single driver is reused for every person, one after another. A failure on one person
        /// is logged and the loop moves to the next.
        /// </summary>
        public void Update(IWebDriver driver)
        {
            _logger.Info("Load data....");
            // The cutoff is now minus 7 days, so a person parsed 8 days ago is rebuilt and one
            // parsed 6 days ago is not. ToList fixes the set before any updates are made.
            foreach (var person in _personsProvider.GetAllPersons().Where(a => a.ParsedDate < DateTime.Now.AddDays(-7)).ToList())
            {
                try
                {
                    // The person is loaded again by id so the builder works on a current copy. It
                    // is skipped if it no longer exists.
                    var perso = _personsProvider.GetPersonById(person.Id);
                    if (perso == null) continue;

                    var allocinePersonBuilder = new AllocinePersonPartConstructorBuilder(driver, perso.GetLink(), perso);
                    _logger.Info($"Build person {perso.FullName} ... ");
                    allocinePersonBuilder.Build();
                    _logger.Info($"Person person {perso.FullName} ... ");
                    // The builder fills perso, the fresh copy, and that is what is saved.
                    UnityContainerCommon.GetContainer().Resolve<IPersonUpdater>(EntityUpdaterType.Normal.ToString()).Update(perso);
                }
                catch (Exception exception)
                {
                    _logger.Info(exception.ToString());
                }
            }
            
        }
    }

    public class PersonIdTransmetor : IPersonIdTransmetor
    {
        private readonly IProviderLogger _providerLogger;
        private readonly Common.Providers.Movies.IMoviesProvider _moviesProvider;
        private readonly Common.Updaters.Movies.IMovieUpdater _movieUpdater;
        private readonly Common.Providers.Users.IUserProvider _userProvider;
        private readonly Common.Updaters.Users.IUserUpdater _userUpdater;

        /// <summary>
        /// The providers and updaters are created directly here rather than resolved from a
        /// container.
        /// </summary>
        private PersonIdTransmetor()
        {
            _moviesProvider = new Common.Providers.Movies.MoviesProvider();
            _movieUpdater = new Common.Updaters.Movies.MovieNormalUpdater();
            _userProvider = new Common.Providers.Users.UserProvider();
            _userUpdater = new Common.Updaters.Users.UserUpdater();
        }

        public PersonIdTransmetor(IProviderLogger logger) : this()
        {
            _providerLogger = logger;
            
        }

        /// <summary>
        /// All four collections are loaded once before the loops. Each person is then compared with
        /// every movie, every user and every news item.
        /// </summary>
        public void Trasmet()
        {
            var  completor = new CineBot.Parser.Builders.PersonIdCastingCompletor();
            var persons = Common.Datas.MongoContext.Instance.PersonFactory.GetItems();
            var movies = Common.Datas.MongoContext.Instance.CinemaFactory.GetItems();
            var users = Common.Datas.MongoContext.Instance.UserConversationFactory.GetItems();
            var news = Common.Datas.MongoContext.Instance.NewsCollectionFactory.GetItems();
            foreach (var person in persons)
            {
                foreach (var movie in movies)
                {
                    try
                    {
                        // Movies whose participants all have an id are skipped. This check reads
                        // the snapshot loaded before the loops, while the change is made on a copy
                        // fetched through the provider.
                        if (!movie.GetAllParticipants().Any(a => a.Id.IsNullOrEmpty())) continue;
                        var local = _moviesProvider.GetMovieById(movie.Id);

                        // The movie is saved only when Complete returns true.
                        if (completor.Complete(person, local))
                        {
                            _movieUpdater.Update(local);
                            _providerLogger.Info($"update to movie {local.Name}");
                        }
                    }
                    catch (Exception e)
                    {
                        _providerLogger.Error(e.ToString());
                    }
                }

                foreach (var user in users)
                {
                    try
                    {
                        // The negated nullable result is compared with true. A user whose list
                        // exists but holds no role with an id-less person is skipped. When Movies
                        // or Elements is null, the result is null and the user is still loaded.
                        if (!user.Movies?.Elements?.Any(a => a.GetRoles().Any(b => b.Person != null && b.Person.Id.IsNullOrEmpty())) == true) continue;
                        var local = _userProvider.GetUserByIdentifier(user.Id);
                        bool toUpdate = false;

                        local.Movies?.Elements?.ForEach(movie => movie.GetRoles().ForEach(role =>
                        {
                            // Roles without a person or a link cannot be matched and are left
                            // unchanged.
                            if(role.Person == null || role.Person.Link.IsNullOrEmpty()) return;
                            // A role matches when its link equals the person's link or is
                            // contained in it, for example a role link that is a prefix of a
                            // longer person link.
                            if (role.Person.Link == person.Link || person.Link.Contains(role.Person.Link))
                            {
                                role.Person.Id = person.Id;
                                toUpdate = true;

                            }
                        }));

                        if (toUpdate)
                        {
                            _providerLogger.Info($"update to user {local.Name}");
                            _userUpdater.UpdateUser(local);
                        }
                        
                    }
                    catch (Exception e)
                    {
                        _providerLogger.Error(e.ToString());
                    }
                }

                // The flag is reset for each person. The news items are changed in place in the
                // shared list, so later persons see the ids set earlier, and the whole collection
                // is written whenever any item matched.
                var updateNews = false;
                foreach (var newsItem in news)
                {
                    try
                    {
                        // Items with a null Persons list, or with no person missing an id, are
                        // skipped.
                        if (newsItem.Persons?.Any(a => a.Id.IsNullOrEmpty()) != true) continue;
                        newsItem.Persons?.ForEach(localPerson =>
                        {
                            if(localPerson.Link.IsNullOrEmpty()) return;
                            if (localPerson.Link == person.Link || person.Link.Contains(localPerson.Link))
                            {
                                localPerson.Id = person.Id;
                                updateNews = true;

                            }
                        });
                    }
                    catch (Exception e)
                    {
                        _providerLogger.Error(e.ToString());
                    }
                }

                if (updateNews)
                {
                    _providerLogger.Info($"update news");
                    Common.Datas.MongoContext.Instance.NewsCollectionFactory.Update(news);
                }
            }
        }
    }
}
