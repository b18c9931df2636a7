/*
 * Runs one batch job chosen by a "-mode" pair in the command-line arguments: cleaning orphan
 * activities, pinging, RSS parsing, building tags from critics, propagating person photos,
 * repairing user critic notes on movies, and Chrome-driven scraping builders. The constructor
 * pulls shared services from the web-parser Unity container and passes them this processor's
 * Logger through a named parameter override. Process tests param[0] and param[1] in a chain of
 * independent checks; only some matches return early, and the rest fall through to the later
 * checks. Any call that gets past those early returns opens a ChromeDriver, and the driver is
 * disposed when the final block ends.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using CineBot.Data.Updaters;
using CineBot.Parser.Builders.AllocineCineBuilders;
using CineBot.Parser.Builders.AllocineCriticsBuilders;
using CineBot.Parser.Builders.AllocinePersonBuilders;
using CineBot.Parser.Builders.AllocineSeriesBuilders;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Classifications;
using CineBot.Parser.Builders.AllocineVods.Vods;
using CineBot.Container;
using CineBot.Fixers;
using CineBot.Rss.Parser;
using Common.PageParsers;
using Common.Core.Activities.Deletors;
using Common.Containers;
using Common.Core.PhotoPropagers;
using Common.Updaters;
using Common.Updaters.Movies;
using Common.Updaters._Series;
using Common.Datas;
using MoreLinq;
using OpenQA.Selenium.Chrome;

using Evrifen.Classifers.TextToTags;
using Unity;

using Evrifen.Rss.Parser;
using Evrifen.Latrico.Site.Pinger;
using GoogleMoviesParser;


using Common.SharedObject;
using Common.SharedObject.Award;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;


namespace CineBot.Processors
{
    /// <summary>
    /// Depends on the base Processor for the Url and Logger members used below.
    /// </summary>
    public class AllocineProcessor : Processor
    {
        /// <summary>
        /// Set only when Process runs in "series" mode and null until then; a new builder replaces
        /// it on each such run.
        /// </summary>
        public AllocineSeriesBuilder SeriesBuilder;
         private readonly IPersonIdTransmetor _personIdTransmetor;
         private readonly IPersonDataBatchUpdater _personDataBatchUpdater;
         private readonly ISeriesClassificationsBuilder _seriesClassificationsBuilder;
         /// <summary>
         /// Web-parser container. It is kept so that Process can resolve further services from it
         /// (RSS parsers, critics-to-tags builder, photo propager), not just the three resolved
         /// here.
         /// </summary>
         private readonly IUnityContainer _container;
         /// <summary>
         /// Unity fills the constructor parameter named "logger" with this override, so every
         /// service resolved with it logs through this processor's Logger.
         /// </summary>
         private readonly ParameterOverride _loggerOverride;

        public AllocineProcessor(string url) : base(url)
        {
            _container = UnityContainerWebParser.GetContainer();
            // The base constructor has already run, so Logger is available before the override
            // captures it.
            _loggerOverride = new ParameterOverride("logger", Logger);
            _personIdTransmetor = _container.Resolve<IPersonIdTransmetor>(_loggerOverride);
            _personDataBatchUpdater = _container.Resolve<IPersonDataBatchUpdater>(_loggerOverride);
            _seriesClassificationsBuilder = _container.Resolve<ISeriesClassificationsBuilder>(_loggerOverride);
        }

        /// <summary>
        /// Nothing is preloaded; all work happens in Process.
        /// </summary>
        public override void Load()
        {
        }

        /// <summary>
        /// param must hold at least two entries, or indexing throws. The modes
        /// "cinema-no-has-complete", "complete-awards" and "add-vod" also parse param[3] and
        /// param[5] as integers and never read param[2] or param[4]. For example,
        /// {"-mode","complete-awards","x","10","y","20"} skips 10 films and processes 20.
        /// </summary>
        public override void Process(string[] param)
        {
            // Returns before any browser is started.
            if (param[0] ==  "-mode" && param[1] == "delete-all-orphan-activities")
            {
                UnityContainerCommon.GetContainer().Resolve<IIsolatedActivitiesDeletor>().Delete();
                return;
            }

            // There is no return here, so after pinging, execution continues through the checks
            // below and into the ChromeDriver block.
            if (param[0] == "-mode" && param[1] == "ping-lacritico")
            {
                UnityPingerContainer.GetContainer().Resolve<IPingerProcessor>().Process();
            }

            // The match against RssParserType member names is exact and case-sensitive. The same
            // string is the registration name for the resolve. When the resolve yields null,
            // execution falls through instead of returning.
            if (param[0] == "-mode" && Enum.GetValues(typeof(RssParserType)).Cast<RssParserType>().Any(a =>a.ToString() == param[1]))
            {
                var parser = _container.Resolve<IRssParser>(param[1], _loggerOverride);
                if (parser != null)
                {
                    parser.Parse();
                    return;
                }
            }

            if (param[0] == "-mode" && (param[1] == "wakeup" || param[1] == "updatecache"))
            {
                 (new BotWakeful.Handler.EvrifenApiWrapper()).Action(param[1]);
                return;
            }

            if (param[0] == "-mode" && (param[1] == "critics-text-to-tags"))
            {
                // Builds tags from every stored cinema item. There is no return, so the
                // ChromeDriver is still opened afterwards.
                _container.Resolve<ICriticsToTagsBuilder>().Build(MongoContext.Instance.CinemaFactory.GetItems());
                
            }


            if (param[0] == "-mode" && (param[1] == "recent-movies-critics-text-to-tags"))
            {
                // Limits the build to films released between three months ago and six months from
                // now, both measured from the current time.
                _container.Resolve<ICriticsToTagsBuilder>().Build((MongoContext.Instance.CinemaFactory.GetCollectionQuery().Where(a => a.ReleaseDate > DateTime.Now.AddMonths(-3) && a.ReleaseDate < DateTime.Now.AddMonths(6))).ToList());
            }
           

            if (param[0] == "-mode" && (param[1] == "refix-all-person-role-photo-on-all-movies"))
            {
                // InitData must run before Propage, since Propage works on the data it loads.
                var propager = _container.Resolve<IPersonPhotoOnFilmsPropager>(_loggerOverride);
                Logger.Info("load data...");
                propager.InitData();
                Logger.Info("propage...");
                propager.Propage();
            }

            if (param[0] == "-mode" && (param[1] == "refix-all-person-role-photo-on-actual-movies"))
            {
                Logger.Info($"request : {param[1]}");
                // The release window runs from fifty years back to ten years ahead.
                var listFilm = (MongoContext.Instance.CinemaFactory.GetCollectionQuery().Where(a => a.ReleaseDate > DateTime.Now.AddYears(-50) && a.ReleaseDate < DateTime.Now.AddYears(10))).ToList();
                var listUserConversations = MongoContext.Instance.UserConversationFactory.GetItems();
                // The propager is built from the ids of all user conversations and the selected
                // films, cast to Film.
                var propager = UnityContainerCommon.GetContainer().Resolve<IPersonProfilPhotoPropagerFactory>().GetPersonProfilPhotoPropager(listUserConversations.Select(a => a.Id).ToList(), listFilm.Cast<Film>().ToList());
                // Participants from every selected film are deduplicated by GetLink, so each
                // person is fetched once by link even when they appear in several films.
                var listPerson = MongoContext.Instance.PersonFactory.GetPersonsByUrls(listFilm.SelectMany(a => a.GetAllParticipants()).DistinctBy(a => a.GetLink()).Select(a => a.Link));
                foreach (var person in listPerson)
                {
                    // Errors are caught per person, so one failure is logged and the loop moves on
                    // to the next person.
                    try
                    {
                        Logger.Info($"Begin propage photo for {person.GetName()}...");
                        propager.Propage(person);
                        Logger.Info("Propaged");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.ToString());
                    }
                    
                    
                }

            }

            if (param[0] == "-mode" && (param[1] == "fix-inchoate-criticism-movies"))
            {
                // Only the users returned by GetUsers(0, 100) are examined.
                var users = MongoContext.Instance.UserConversationFactory.GetUsers(0, 100);
                // All movies are loaded once. Each liked movie is then found by a linear
                // FirstOrDefault search on its link.
                var movies = MongoContext.Instance.CinemaFactory.GetItems();
                foreach (var user in users)
                {
                    if (user.Movies?.Elements != null)
                    {
                        foreach (var movieLiked in user.Movies.Elements)
                        {
                            // Only liked movies that carry a local note are copied into the stored
                            // movie.
                            if (movieLiked.HasLocalNote())
                            {
                                var movieFinded = movies.FirstOrDefault(a => a.GetLink() == movieLiked.GetLink());
                                if (movieFinded != null)
                                {
                                    // Collects every change for this movie, so it is saved at most
                                    // once, after both the critics pass and the roles pass.
                                    bool hasChanged = false;
                                    foreach (var element in movieLiked.LocalCritics.Elements)
                                    {
                                        try
                                        {
                                            // SingleOrDefault throws if two stored elements share
                                            // a Type. The catch logs that and continues with the
                                            // next element.
                                            var item = movieFinded.LocalCritics.EvaluateElements.SingleOrDefault(a => a.Type == element.Type);
                                            if (item == null)
                                            {
                                                item = new EvaluatedElement()
                                                {
                                                    Type = element.Type
                                                };
                                                movieFinded.LocalCritics.EvaluateElements.Add(item);
                                                hasChanged = true;
                                            }

                                            // Adds the user's note only when none of the existing
                                            // items already has this user as Noter, so reruns do
                                            // not duplicate notes. For example, with existing
                                            // noters A and B, user C is added and user A is
                                            // skipped.
                                            if (!item.Items.Any() || item.Items.All(a => a.Noter != user.Id))
                                            {
                                                hasChanged = true;
                                                item.Items.Add(new EvaluatedItem()
                                                {
                                                    Note = element.Degree,
                                                    Noter = user.Id,
                                                    Comment = element.Comment
                                                });
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Error(ex.ToString());
                                        }
                                    }

                                    // Each role is matched to actors by link. When role.Person is
                                    // null, the actor link is compared against null.
                                    foreach (var role in movieLiked.GetRoles())
                                    {
                                        if (movieFinded.Actors != null)
                                        {
                                            foreach (var person in movieFinded.Actors.Where(a => a.GetLink() == role.Person?.GetLink()))
                                            {
                                                try
                                                {
                                                    // The evaluation element is created on demand so
                                                    // that the note can be attached to it below.
                                                    if (person.EvaluateElement == null)
                                                    {
                                                        person.EvaluateElement = new EvaluatedElement();
                                                        hasChanged = true;
                                                    }

                                                    if (!person.EvaluateElement.Items.Any() || person.EvaluateElement.Items.All(a => a.Noter != user.Id))
                                                    {
                                                        hasChanged = true;
                                                        person.EvaluateElement.Items.Add(new EvaluatedItem()
                                                        {
                                                            Note = role.Degree,
                                                            Noter = user.Id,
                                                            Comment = role.Comment
                                                        });
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    Logger.Error(ex.ToString());
                                                }
                                            }
                                        }
                                    }

                                    if (hasChanged)
                                    {
                                        Logger.Info($"Update {movieFinded.Name}");
                                        // Saves through the updater registered under the name
                                        // "Normal" in the common container.
                                        UnityContainerCommon.GetContainer().Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movieFinded);
                                    }
                                }
                            }
                        }
                    }
                }
 
            }

            if (param[0] == "-mode" && param[1] == "transfert-personid-to-all-sub-item")
                _personIdTransmetor.Trasmet();

            if (param[0] == "-mode" && param[1] == "classification-series")
                _seriesClassificationsBuilder.Build();

            // The driver path comes from the "chrome-driver-location" app setting. The using block
            // disposes the driver once the chosen branch finishes, and the browser opens even when
            // no mode below matches.
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                // At most one branch of this else-if chain runs per call.
                if (param[0] == "-mode" && param[1] == "series")
                {
                    SeriesBuilder = new AllocineSeriesBuilder(driver, Url);
                    SeriesBuilder.Build();
                }
                else if (param[0] == "-mode" && param[1] == "cinema")
                {
                    // The same cinema builder is reused with different site paths for each listing
                    // mode.
                    var cinemaBuilderPages = new AllocineCinemaBuilderPages(driver, Url, "/films/");
                    cinemaBuilderPages.Build();
                }
                else if (param[0] == "-mode" && param[1] == "cinemaalwaysshowing")
                {
                    var cinemaBuilderPages = new AllocineCinemaBuilderPages(driver, Url, "/film/aucinema/");
                    cinemaBuilderPages.Build();
                }
                else if (param[0] == "-mode" && param[1].ToLower() == "cinemareleasesoftheweek")
                {
                    var cinemaBuilderPages = new AllocineCinemaBuilderPages(driver, Url, "/film/sorties-semaine/");
                    cinemaBuilderPages.Build();
                }
                else if (param[0] == "-mode" && param[1].ToLower() == "cinemanext")
                {
                    var cinemaBuilderPages = new AllocineCinemaBuilderPages(driver, Url, "/film/attendus/");
                    cinemaBuilderPages.Build();
                }
                else if (param[0] == "-mode" && param[1] == "person")
                {
                    var personBuilderPages = new AllocinePersonBuilderPages(driver, Url);
                    personBuilderPages.Build();
                }
                else if (param[0] == "-mode" && param[1] == "trailer")
                {
                    // The trailer listing path is appended directly to the base Url.
                    var cinemaBuilderPages = new AllocineCinemaBuilderTopTrailerPages(driver, Url + "/video/bandes-annonces/plus-recentes/");
                    cinemaBuilderPages.Build();
                }
                else if (param[0] == "-mode" && (param[1] == "provider-by-google" || param[1] == "provider-by-senscritique" || param[1] == "provider-by-cinetrafic"))
                {
                    // The fabric returns a parser keyed by the full mode string.
                    var providerParser = ProviderMovieFabric.Instance.Get(param[1]);
                    providerParser.Parse();
                }
                else if (param[0] == "-mode" && param[1] == "critics")
                {
                    var cinemaBuilderPages = new AllocineCinemaCriticsOnCommentsBuilderWrapper();
                    cinemaBuilderPages.Build();
                }
                else if (param[0] == "-mode" && param[1] == "spectators-critics")
                {
                    var cinemaBuilderPages = new AllocineDeepMoviesCriticsBuilder();
                    cinemaBuilderPages.Build();
                }
                else if (param[0] == "-mode" && param[1] == "cinema-no-has-complete")
                {
                    // int.Parse sits outside the per-film try, so non-numeric arguments throw
                    // before any film is processed.
                    int indexInochoate = int.Parse(param[3]);
                    int countInchoate = int.Parse(param[5]);
                    (MongoContext.Instance.CinemaFactory.GetCollectionQuery().Where(a => a.Photo == null).ToList()).Skip(indexInochoate).Take(countInchoate).Select((c, i) => new { Cinema = c, index = i }).ForEach(item =>
                    {
                        // Each film is built and saved inside its own try, so one failure does not
                        // stop the rest of the page.
                        try
                        {
                            Logger.Info($" launch constructor builds for {item.Cinema.Name} - index {item.index}");
                            var cinemaBuilderPages = new AllocineCinemaPartWithoutSeancesConstructorBuilder(driver, item.Cinema.Link, item.Cinema);
                            Logger.Info($" launch constructor builds");
                            cinemaBuilderPages.Build();
                            Logger.Info($" persist in database");
                            UnityContainerCommon.GetContainer().Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(item.Cinema);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex.ToString());
                        }
                        
                    });
                }
                else if (param[0] == "-mode" && param[1] == "complete-awards")
                {
                    int indexInochoate = int.Parse(param[3]);
                    int countInchoate = int.Parse(param[5]);
                    (MongoContext.Instance.CinemaFactory.GetItems().Where(a => a.Awards == null || !a.Awards.Any()).ToList()).Skip(indexInochoate).Take(countInchoate).Select((c, i) => new { Cinema = c, index = i }).ForEach(item =>
                    {
                        try
                        {
                            // Gives the builder a list to add awards to when the stored film had
                            // none.
                            if (item.Cinema.Awards == null)
                            {
                                item.Cinema.Awards = new List<AwardForFilm>();
                            }
                            Logger.Info($" launch constructor builds for {item.Cinema.Name} - index {item.index}");
                            var cinemaBuilderPages = new AllocineCinemaPartWithoutSeancesConstructorBuilder(driver, item.Cinema.Link, item.Cinema);
                            Logger.Info($" launch constructor builds");
                            cinemaBuilderPages.Build();
                            Logger.Info($" persist in database");
                            UnityContainerCommon.GetContainer().Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(item.Cinema);
                        }
                        catch (Exception ex)
                        {
                            // Failures in this mode are written at Info level, not Error.
                            Logger.Info($" Error {ex}");
                        }
                        
                    });
                }
                else if (param[0] == "-mode" && param[1] == "refix-person-profile")
                {
                    // People with no ParsedDate come first (null counts as DateTime.MinValue),
                    // then the oldest parse dates; ties are ordered by film count, highest first.
                    var people = MongoContext.Instance.PersonFactory.GetItems().OrderBy(a => a.ParsedDate ?? DateTime.MinValue).ThenByDescending(a => a.GetFilmsCount()).ToList();
                    new PersonPhotoProfileFixer(driver, people).Fix();
                }
                else if (param[0] == "-mode" && param[1] == "add-vod")
                {
                    // The same param[3] and param[5] positions feed the VOD builder's two integer
                    // arguments.
                    UnityContainerWebParser.GetContainer().Resolve<IAllocineVodBuilder>().Build(driver, int.Parse(param[3]), int.Parse(param[5]));
                }

                // This check stands apart from the else-if chain, so it runs with the same driver
                // regardless of which branch above ran.
                if (param[0] == "-mode" && param[1] == "update-person-data")
                    _personDataBatchUpdater.Update(driver);
            }

           
        }
    }
}
