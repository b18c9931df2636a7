/*
 * Base for building one feed model from a syndication item. Derived classes call Build here first
 * to fill Link and then set Model, which IsValidate checks.
 */
using System;
using System.Linq;
using System.ServiceModel.Syndication;
using CineBot.BotService;
using Common.SharedObject;

namespace Evrifen.Rss.Parser
{
    public abstract class RssModelFactory
    {
        protected SyndicationItem Syndication;
        public IRssParserModel Model { get; protected set; }
        protected BotServiceClient Proxy = null;
        protected string Link;

        /// <summary>
        /// Every instance goes through this private constructor, so each factory opens its own
        /// service client.
        /// </summary>
        private RssModelFactory()
        {
            Proxy = new BotServiceClient();
        }

        protected RssModelFactory(SyndicationItem syndication) : this()
        {
            Syndication = syndication;
        }

        public virtual void Build()
        {
            // Link is the URI of the first link without a media type. If there is no such link, it
            // stays null.
            if (Syndication.Links != null && Syndication.Links.Any())
            {
                if (Syndication.Links.Any(a => a.MediaType == null))
                    Link = Syndication.Links.First(a => a.MediaType == null).Uri.ToString();
            }
        }

        public virtual bool IsValidate()
        {
            return Model != null && Model.IsValidated();
        }
    }
}
