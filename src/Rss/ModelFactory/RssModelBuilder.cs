/*
 * Base for feed-entry builders: Build picks the entry link, subclasses then set Model, and
 * IsValidate reports whether a usable model resulted.
 */
using System.Linq;
using System.ServiceModel.Syndication;
using Common.SharedObject;

namespace CineBot.Rss.ModelFactory
{
    public abstract class RssModelBuilder
    {
        protected SyndicationItem Syndication;

        protected string Link;

        public IRssParserModel Model { get; protected set; }

        protected RssModelBuilder(SyndicationItem syndication)
        {
            Syndication = syndication;
        }

        public virtual void Build()
        {
            if (!Syndication.Links.Any()) return;

            // Link stays null when every link has a media type.
            if (Syndication.Links.Any(a => a.MediaType == null))
                Link = Syndication.Links.First(a => a.MediaType == null).Uri.ToString();
        }

        public virtual bool IsValidate()
        {
            // False when Build never set Model.
            return Model != null && Model.IsValidated();
        }
    }
}
