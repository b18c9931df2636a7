/*
 * Turns a news feed entry into a News model from a shortened plain-text summary, the first image
 * link, the publish date and the persons found in the title and summary.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using Common.Datas.CollectionFactories.Persons;
using Common.SharedObject;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;
using MoreLinq;

namespace CineBot.Rss.ModelFactory
{
    public class NewsRssBuilder : RssModelBuilder
    {
        public NewsRssBuilder(SyndicationItem syndication) : base(syndication) { }

        public override void Build()
        {
            base.Build();
            var text = Regex.Replace(Syndication.Summary.Text, "<[^>]*>", string.Empty);
            // Drops the last 66 characters and appends an ellipsis, so a 200-character text keeps
            // 134. Text shorter than 66 characters makes Substring throw.
            text = text.Substring(0, text.Length - 66) + "...";
            var img = Syndication.Links.First(a => a.MediaType != null && a.MediaType.Contains("image")).Uri.ToString();

            var persons = new PersonFinderFromText(Syndication.Title.Text).Find().Persons.Union(new PersonFinderFromText(Syndication.Summary.Text).Find().Persons).ToList();
            // DistinctBy removes persons that share an Id but that Union kept as different
            // objects.
            Model = new News(Link, Syndication.Title.Text, text, new List<string> {img}, Syndication.PublishDate.Date, persons.DistinctBy(a => a.Id).ToList());
        }
    }
}
