/*
 * Walks a window of stored movies and, for each one, opens its page in a remote web driver and
 * looks for a link to a VOD tab. It builds the movie's VOD entries from that page and saves the
 * movie through the movie updater when they are worth keeping. Dependencies come from the shared
 * Unity container, and the logger comes from the caller.
 */
using System;
using System.Linq;
using CineBot.Parser.Builders.AllocineCineBuilders;
using Common.Containers;
using Common.Providers.Movies;
using Common.SharedObject.Cinemas;
using Common.Updaters.Movies;
using Common.Updaters._Series;
using Evrifen.Service.Utilities;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Remote;
using Unity;

namespace CineBot.Parser.Builders.AllocineVods.Vods
{
    public class AllocineVodBuilder : IAllocineVodBuilder
    {
        private readonly IMoviesProvider _moviesProvider;
        private readonly IMovieUpdater _movieUpdater;
        private readonly ILogger _logger;


        /// <summary>
        /// Resolves the updater by its registered name and the provider by default. The public
        /// constructor chains here, so both are set whenever a logger is supplied.
        /// </summary>
        private AllocineVodBuilder()
        {
            _movieUpdater = UnityContainerCommon.GetContainer().Resolve<IMovieUpdater>(EntityUpdaterType.MovieUpdater.ToString());
            _moviesProvider = UnityContainerCommon.GetContainer().Resolve<IMoviesProvider>();
        }

        public AllocineVodBuilder(ILogger logger) : this()
        {
            _logger = logger;
        }

        public void Build(IWebDriver driver, int start, int offset)
        {
            if (driver == null)
            {
                throw new ArgumentNullException(nameof(driver));
            }

            // Element lookup uses FindElementsByXPath, which this code calls on RemoteWebDriver,
            // so other driver types are rejected.
            if (!(driver is RemoteWebDriver drv))
            {
                throw new InvalidCastException($"{nameof(driver)} to {typeof(RemoteWebDriver)}");
            }

            // start and offset are passed straight to the provider to select which movies are
            // visited.
            foreach (var movie in _moviesProvider.GetMovies(start, offset))
            {
                try
                {
                    drv.Url = movie.GetLink();
                    var vodPageLink =
                        drv.FindElementsByXPath(
                            "//div[contains(@class,'third-nav third-nav-tab js-third-nav')]//a[contains(@class,'item')]")
                            ?.FirstOrDefault(a =>
                                a.GetAttribute("href") != null && a.GetAttribute("href").Contains("telecharger-vod"))
                            ?.GetAttribute("href");
                    // Movies released more than two years ago are flagged as already parsed before
                    // any VOD check. The flag is set even when the loop continues below without
                    // saving.
                    if (movie.ReleaseDate < DateTime.Now.AddYears(-2))
                        movie.AreadyParsed = true;
                    if (vodPageLink.IsNullOrEmpty())
                    {
                        continue;
                    }
                    var vodBuilder = new AllocineCinemaVodPartBuilder(drv, vodPageLink, movie);
                    vodBuilder.Build();
                    // Movies with no VODs are not saved. With exactly one VOD whose provider name
                    // contains "youtube" in any case, the movie is also skipped, while two VODs of
                    // any kind are saved.
                    if (movie.Vods.Count == 0)
                        continue;
                    if (movie.Vods.Count <= 1 && movie.Vods.First().Provider.ToLower().Contains("youtube"))
                        continue;
                    _movieUpdater.Update(movie);
                }
                catch (Exception ex)
                {
                    // Errors are caught per movie, so one failing page is logged and the loop
                    // moves on to the next movie.
                    _logger.Error(ex.ToString());
                }
            }
        }
    }
}
