/*
 * Runs the comment critics builder over stored Cinemas released before today. The list is sorted
 * by oldest critics parse date, and up to three Cinemas are built at a time. Each Cinema gets its
 * own ChromeDriver, which is disposed when its build ends, so no two builds share a browser. A
 * Cinema is saved only when the builder reports a commentator with critics. Any exception is
 * logged for that Cinema, and the others go on.
 */
namespace CineBot.Parser.Builders.AllocineCriticsBuilders
{
    #region using directives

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

    #endregion

    public class AllocineCinemaCriticsOnCommentsBuilderWrapper
    {
        #region Static and Constant Fields

        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        #endregion

        #region Public Methods and Operators

        public void Build()
        {
            // ToList reads and filters every stored Cinema before the parallel loop starts.
            var movies =
                MongoContext.Instance.CinemaFactory.GetItems()
                    .OrderBy(a => a.CriticsParseDate)
                    .Where(a => a.ReleaseDate.Date < DateTime.Now.Date)
                    .ToList();

            // Three browsers at most run at the same time.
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
                // The driver's location comes from the chrome-driver-location app setting.
                using (
                    var driver = new ChromeDriver(
                        ConfigurationManager.AppSettings["chrome-driver-location"],
                        ChromeOptionsProvider.GetChromeOptions())
                    )
                {
                    var builder = new AllocineCinemaCriticsOnCommentsBuilder(driver, movie.Link, movie);

                    builder.Build();
                    if (!builder.IsReadyToSave())
                    {
                        return;
                    }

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
