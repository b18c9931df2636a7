/*
 * Turns a news feed item into a News model. It uses the item's image link and collects the persons
 * found by PersonFinderFromText in both the title and the summary.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Syndication;
using CineBot.Rss.ModelFactory;
using Common.Datas.CollectionFactories.Persons;
using Common.SharedObject;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;

namespace CineBot.Rss.ModelFactory
{
    public class NewsRssFactory : RssModelFactory
    {
        public NewsRssFactory(SyndicationItem syndication) : base(syndication)
        {
        }

        public override void Build()
        {
            base.Build();

            // First throws InvalidOperationException when the item has no link whose media type
            // contains "image".
            var image = Syndication.Links.First(a => a.MediaType != null && a.MediaType.Contains("image")).Uri.ToString();

            var personsFromTitle = new PersonFinderFromText(Syndication.Title.Text).Find().Persons;
            var personFromDescription = new PersonFinderFromText(Syndication.Summary.Text).Find().Persons;

            // Union drops persons found in both texts, using the element type's equality, and
            // keeps title matches first.
            var persons = personsFromTitle.Union(personFromDescription).ToList();

            Model = new News(Link, Syndication.Title.Text, Syndication.Summary.Text, new List<string> {image}, Syndication.PublishDate.Date, persons);
        }
    }
}
