/*
 * Builds a News model from one feed item, with its link, title, summary, first image, publish date
 * and the people named in it.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Syndication;
using Common.SharedObject.ENews;
using MoreLinq;

namespace Evrifen.Rss.Parser
{
    public class NewsRssFactory : RssModelFactory
    {
        public NewsRssFactory(SyndicationItem syndication) : base(syndication)
        {
        }

        public override void Build()
        {
            base.Build();
            // First throws when no link has a media type containing "image", and only that first
            // image URL goes into the model.
            var image =
                Syndication.Links.First(a => a.MediaType != null && a.MediaType.Contains("image")).Uri.ToString();
            // Names found in the title and in the summary are merged, and DistinctBy keeps one
            // person per full name.
            var persons = Proxy.GetPersonFromText(Syndication.Title.Text)
                .Union(Proxy.GetPersonFromText(Syndication.Summary.Text)).DistinctBy(a => a.FullName).ToList();
            this.Model = new News(Link, Syndication.Title.Text, Syndication.Summary.Text, new List<string> { image },
                Syndication.PublishDate.Date, persons);
        }
    }
}
