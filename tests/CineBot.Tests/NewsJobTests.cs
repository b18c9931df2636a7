/*
 * Drives AllocineProcessor directly in news mode and checks the stored feed items. An item is
 * linked to a stored person it names, and an item naming nobody stored gets an empty Persons list.
 * The store must hold the same three items after two runs, and an unknown mode must store nothing
 * and throw nothing.
 */
using System.Linq;
using CineBot.Processors;
using Common.Datas;
using Xunit;

namespace CineBot.Tests
{
    [Collection("stand-ins")]
    public class NewsJobTests
    {
        /// <summary>
        /// Two stored people, each of whom the news assertions expect on a different item.
        /// </summary>
        private const string Persons = @"[
{""Id"":""p1"",""Link"":""http://www.allocine.fr/personne/fichepersonne_gen_cpersonne=1.html"",""FullName"":""Jean Dupont""},
{""Id"":""p2"",""Link"":""http://www.allocine.fr/personne/fichepersonne_gen_cpersonne=2.html"",""FullName"":""Marie Martin""}]";

        [Fact]
        public void NewsModeStoresTheFeedItemsWithTheStoredPeopleTheyName()
        {
            StandIns.SetData(("persons", Persons));

            // Process takes command-line style arguments, with the mode given after "-mode".
            new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode", "news" });

            // Items are sorted by link so the index-based assertions below do not depend on store
            // order.
            var news = MongoContext.Instance.NewsCollectionFactory.GetItems().OrderBy(a => a.Link).ToList();
            Assert.Equal(3, news.Count);
            Assert.Equal("http://www.allocine.fr/article/fichearticle_gen_carticle=1001.html", news[0].Link);
            Assert.Equal("Jean Dupont tournera un nouveau film cet été", news[0].Title);
            // The description is cut short and ends with "...".
            Assert.EndsWith("...", news[0].Description);
            Assert.Equal(new[] { "http://www.allocine.fr/img/news1.jpg" }, news[0].Images);
            Assert.Equal(new System.DateTime(2025, 6, 4), news[0].Date);
            Assert.Equal(new[] { "p1" }, news[0].Persons.Select(a => a.Id));
            Assert.Equal(new[] { "p2" }, news[1].Persons.Select(a => a.Id));
            // The third item names none of the stored people, so its Persons list is empty rather
            // than null.
            Assert.Empty(news[2].Persons);
        }

        [Fact]
        public void NewsModeRunTwiceStoresEachItemOnce()
        {
            StandIns.SetData();

            new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode", "news" });
            new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode", "news" });

            // The second run finds the same three feed items and stores none of them again.
            Assert.Equal(3, MongoContext.Instance.NewsCollectionFactory.GetItems().Count);
        }

        [Fact]
        public void UnknownModeStartsChromeAndEndsWithoutError()
        {
            StandIns.SetData();

            // The run does not throw on an unknown mode, and no news is stored.
            new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode", "nosuchmode" });

            Assert.Empty(MongoContext.Instance.NewsCollectionFactory.GetItems());
        }
    }
}
