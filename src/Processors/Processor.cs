/*
 * Abstract base for processors: it keeps the url from the constructor, a NodeResult for the page
 * and an HtmlPattern string that only subclasses can set. Load and Process(string[] param) are
 * left to subclasses.
 */
using CineBot.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using NLog;

namespace CineBot.Processors
{
    public abstract class Processor
    {
        protected readonly string Url;

        protected NodeResult PageResult;

        public string HtmlPattern
        {
            get; protected set;
        }

        /// <summary>
        /// Static, so all processor instances share one logger.
        /// </summary>
        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        protected Processor(string url)
        {
            Url = url;
        }

        public abstract void Load();

        public abstract void Process(string[] param);
    }
}
