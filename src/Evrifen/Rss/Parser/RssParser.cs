/*
 * Base for feed readers: a subclass overrides Url, and Parse downloads and parses that address
 * into Feed for derived code to read afterwards.
 */
using Evrifen.Teamcity.Loggers;
using System.Xml;
using System.ServiceModel.Syndication;
using Evrifen.Service.Utilities;

namespace Evrifen.Rss.Parser
{
    public abstract class RssParser : IRssParser
    {
        protected readonly IProviderLogger Logger;
        /// <summary>
        /// Returns null unless overridden, which makes Parse log an error and stop.
        /// </summary>
        protected virtual string Url { get; }

        protected SyndicationFeed Feed
        {
            get;
            set;
        }

        protected RssParser(IProviderLogger logger)
        {
            Logger = logger;
        }

        public virtual void Parse()
        {
            if (Url.IsNullOrEmpty())
            {
                Logger.Error("Url provided is null");
                return;
            }
            Logger.Info($"create rss url {Url}");

            var reader = XmlReader.Create(Url);
            Logger.Info("Load data...");
            // Feed is replaced only here, so an empty Url leaves any earlier value in place.
            Feed = SyndicationFeed.Load(reader);
            reader.Close();
        }
    }
}
