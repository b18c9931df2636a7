/*
 * Serves as the base of every feed-item factory. It stores the SyndicationItem and picks the item
 * link. Derived factories call base.Build first and then set Model from that Link, and IsValidate
 * reports whether a usable model came out.
 */
using System;
using System.Linq;
using System.ServiceModel.Syndication;
using CineBot.Rss.ModelFactory;
using Common.SharedObject;

namespace CineBot.Rss.ModelFactory
{
    public abstract class RssModelFactory
    {
        protected SyndicationItem Syndication;

        public IRssParserModel Model { get; protected set; }

        protected string Link;

        private RssModelFactory() { }

        protected RssModelFactory(SyndicationItem syndication) : this()
        {
            Syndication = syndication;
        }

        public virtual void Build()
        {
            // An item without links leaves Link null, and derived factories then work with a null
            // Link.
            if (!Syndication.Links.Any()) { return; }

            // The first link without a media type is taken as the page link; typed links such as
            // images are skipped.
            if (Syndication.Links.Any(a => a.MediaType == null))
            {
                Link = Syndication.Links.First(a => a.MediaType == null).Uri.ToString();
            }
        }

        public virtual bool IsValidate()
        {
            // A null Model, left by a factory that gave up, counts as invalid before the model's
            // own check runs.
            return Model != null && Model.IsValidated();
        }
    }
}
