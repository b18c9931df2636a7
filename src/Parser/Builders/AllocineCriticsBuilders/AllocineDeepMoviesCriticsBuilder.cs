/*
 * Runs the deep critics builder over every stored Cinema released before today, sorted by oldest
 * critics parse date. At most three run at a time, each in its own ChromeDriver. For each Cinema,
 * the stored link is turned into a spectator reviews URL, then the builder builds and saves
 * without any readiness check, so the Cinema update runs even when no review was found. Exceptions
 * are logged for each Cinema and do not stop the others.
 */
namespace CineBot.Parser.Builders.AllocineCriticsBuilders
{
    using System;
    using System.Configuration;
    using System.Linq;
    using System.Threading.Tasks;

    using Common.Datas;
    using Common.PageParsers;
    using Common.SharedObject.Cinemas;

    using Evrifen.Teamcity.Loggers;

    using NLog;

    using OpenQA.Selenium.Chrome;

    public class AllocineDeepMoviesCriticsBuilder : IAllocineDeepMoviesCriticsBuilder
    {
        #region Static and Constant Fields

        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        #endregion

        #region Public Methods and Operators

        public void Build()
        {
            // Left as a deferred query, so the store is read when Parallel.ForEach enumerates it.
            var movies =
                MongoContext.Instance.CinemaFactory.GetItems()
                    .OrderBy(a => a.CriticsParseDate)
                    .Where(a => a.ReleaseDate.Date < DateTime.Now.Date);

            int degreeOfParallelism = 3;
            Parallel.ForEach(
                movies,
                new ParallelOptions { MaxDegreeOfParallelism = degreeOfParallelism },
                this.BuildMovie);
        }

        public void BuildMovie(Cinema movie)
        {
            try
            {
                using (
                    var driver = new ChromeDriver(
                        ConfigurationManager.AppSettings["chrome-driver-location"],
                        ChromeOptionsProvider.GetChromeOptions())
                    )
                {
                    Logger.Info($@"parse movie : {movie.Name}");
                    // A link ending in 'fichefilm_gen_cfilm=123.html' gives the id '123' and the
                    // path 'film/fichefilm-123/critiques/spectateurs/'. A link in any other form
                    // is kept whole as the id.
                    var filmId = movie.Link.Replace(
                        "http://www.allocine.fr//film/fichefilm_gen_cfilm=",
                        string.Empty).Replace(".html", string.Empty);
                    var newUrl = $"{ParsingConsts.AllocineUrl}film/fichefilm-{filmId}/critiques/spectateurs/";

                    var builder = new AllocineDeepCriticsBuilder(driver, newUrl, movie);

                    Logger.Info("build");
                    builder.Build();
                    // Save is called even when the page had no critics, so the Cinema's new parse
                    // date is stored.
                    builder.Save();

                    Logger.Info($@"movie {movie.GetLink()}  - {movie.GetName()} saved ");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }
        }

        #endregion
    }
}
