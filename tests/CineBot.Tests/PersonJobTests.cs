/*
 * Drives AllocineProcessor through the person modes and checks the stored people, films, users and
 * news afterwards. The seeded film names person 23 and person 21 as actors and person 24 as
 * director, and seeded users each have one role for person 23. This lets tests watch rebuilt
 * profiles, photos and Ids spread to those entries. One test edits the exe configuration to set
 * the starting page and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using CineBot.Processors;
using Common.Containers;
using Common.Core.PhotoPropagers;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Award;
using Common.SharedObject.Persons;
using Unity;
using Xunit;

namespace CineBot.Tests
{
    [Collection("stand-ins")]
    public class PersonJobTests
    {
        /// <summary>
        /// Prefix of a person page link, completed with an id and ".html", e.g. Page + "23.html".
        /// </summary>
        private const string Page = "http://www.allocine.fr/personne/fichepersonne_gen_cpersonne=";

        /// <summary>
        /// Actor 23 starts with photo "old", actor 21 with "other", and director 24 already carries
        /// Id p9.
        /// </summary>
        private static string Films => $@"[{{""Id"":""c120"",""Link"":""http://www.allocine.fr//film/fichefilm_gen_cfilm=120.html"",""Name"":""Le Yacht"",
""Actors"":[{{""Link"":""{Page}23.html"",""Photo"":""old""}},{{""Link"":""{Page}21.html"",""Photo"":""other""}}],""Directors"":[{{""Id"":""p9"",""Link"":""{Page}24.html""}}]}}]";

        /// <summary>
        /// Each listed id becomes a user whose single movie element has one role for person 23 with
        /// photo "old".
        /// </summary>
        private static string Users(params string[] ids) => "[" + string.Join(",", ids.Select(id =>
            $@"{{""Id"":""{id}"",""Movies"":{{""Elements"":[{{""Roles"":[{{""Person"":{{""Link"":""{Page}23.html"",""Photo"":""old""}}}}]}}]}}}}")) + "]";

        private static Person Person(string id) => MongoContext.Instance.PersonFactory.GetItems().Single(a => a.Id == id);

        private static void SetPersonPageIndex(string index)
        {
            // The setting is written to the exe configuration file, and RefreshSection makes the
            // next AppSettings read take the saved value, not the cached one.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["person-page-index"].Value = index;
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
        }

        [Fact]
        public void PersonModeBuildsTheListedPeopleFromTheConfiguredPageOfItsLetterUntilEachLettersFirstEmptyPage()
        {
            StandIns.SetData(("cinemas", Films), ("persons", $@"[{{""Id"":""p21"",""Link"":""{Page}21.html"",""FullName"":""Y. Yvon""}}]"));

            // The run starts from page 2 of each letter. The finally block puts the value back to
            // "1" so later runs start at page one even if this one throws.
            SetPersonPageIndex("2");
            try
            {
                new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode", "person" });
            }
            finally
            {
                SetPersonPageIndex("1");
            }

            var people = MongoContext.Instance.PersonFactory.GetItems();
            // Seeded "Y. Yvon" is rebuilt as "Yves Yvon", and a new person is added. These are the
            // only two people stored.
            Assert.Equal(new[] { "Yves Yvon", "Zoé Zeller" }, people.Select(a => a.FullName));
            var yves = Person("p21");
            Assert.Equal(new DateTime(1970, 3, 12), yves.Birth);
            Assert.Equal("Lyon, France", yves.BirthLocation);
            Assert.Equal(new[] { "Acteur", "Réalisateur" }, yves.Crafts);
            // The first filmography child points at the stored film c120. The second has a null Id
            // because its film is not stored.
            Assert.Equal(new[] { "c120", null }, yves.Filmography.SelectMany(a => a.Children).Select(a => a.Film.Id));
            Assert.Equal(2, yves.FilmographyCount);
            Assert.Equal(3.5, yves.Filmography[0].Children[0].Note);
            Assert.Equal((4, 3), (yves.PromotionalPhotos.Single().Width, yves.PromotionalPhotos.Single().Height));
            Assert.StartsWith("Yves Yvon grandit à Lyon", yves.Biography);
            var award = yves.Awards.Single();
            Assert.Equal((12, 2024), (award.EditionNumber, award.Year));
            Assert.Equal(new[] { AwardType.Won, AwardType.Nominated }, award.Items.Select(a => a.Status));
            Assert.Equal("c120", award.Items[0].Film.Id);
            Assert.Equal(TimeSpan.FromSeconds(150), yves.InterviewVideos.Single().Time);
            Assert.Equal(1, yves.VideosCount);
        }

        /// <summary>
        /// Rebuilding p23 also copies its stored photo onto the film's actor 23 and the user's
        /// role, while actor 21 keeps "other".
        /// </summary>
        [Fact]
        public void RefixPersonProfileRebuildsThePeopleAndPutsTheirPhotoOnTheirEntries()
        {
            StandIns.SetData(("cinemas", Films), ("userConversations", Users("u1")),
                ("persons", $@"[{{""Id"":""p23"",""Link"":""{Page}23.html"",""FullName"":""Y. Yardin"",""Photo"":""p23.png""}}]"));

            new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode", "refix-person-profile" });

            var person = Person("p23");
            Assert.Equal("Yann Yardin", person.FullName);
            Assert.StartsWith("Yann Yardin commence", person.Biography);
            var actors = MongoContext.Instance.CinemaFactory.GetItems().Single().Actors;
            Assert.Equal(new[] { "p23.png", "other" }, actors.Select(a => a.Photo));
            var role = MongoContext.Instance.UserConversationFactory.GetItems().Single().Movies.Elements[0].Roles[0];
            Assert.Equal("p23.png", role.Person.Photo);
        }

        [Fact]
        public void UpdatePersonDataRebuildsOnlyThePeopleParsedMoreThanAWeekAgo()
        {
            var yesterday = DateTime.Now.AddDays(-1);
            // p24 was parsed in 2020, p25 yesterday, and p26 never. Only an entry parsed more than
            // a week ago qualifies for rebuilding.
            StandIns.SetData(("persons", $@"[
{{""Id"":""p24"",""Link"":""{Page}24.html"",""FullName"":""Y. Yole"",""ParsedDate"":""2020-01-01T00:00:00""}},
{{""Id"":""p25"",""Link"":""{Page}22.html"",""FullName"":""Z. Zeller"",""ParsedDate"":""{yesterday:s}""}},
{{""Id"":""p26"",""Link"":""{Page}23.html"",""FullName"":""Y. Yardin""}}]"));

            new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode", "update-person-data" });

            var stale = Person("p24");
            Assert.Equal("Yasmine Yole", stale.FullName);
            Assert.StartsWith("Yasmine Yole écrit", stale.Biography);
            Assert.True(stale.ParsedDate > yesterday);
            // Dates are compared through ToString("s"), which keeps whole seconds only, because
            // the seed was written at that precision.
            Assert.Equal(("Z. Zeller", yesterday.ToString("s")), (Person("p25").FullName, Person("p25").ParsedDate?.ToString("s")));
            // p26 has no ParsedDate and is left alone, keeping its old name and a null date.
            Assert.Equal(("Y. Yardin", null), (Person("p26").FullName, Person("p26").ParsedDate));
        }

        [Fact]
        public void TransfertPersonIdGivesTheStoredPeoplesIdsToTheEntriesThatLinkThemWithoutId()
        {
            // The Replace puts an empty role before the linked one, so the role for person 23
            // moves to index 1.
            StandIns.SetData(("cinemas", Films), ("userConversations", Users("u1").Replace(@"""Roles"":[", @"""Roles"":[{},")),
                ("persons", $@"[{{""Id"":""p23"",""Link"":""{Page}23.html""}},{{""Id"":""p24"",""Link"":""{Page}24.html""}}]"),
                ("news", $@"[{{""Id"":""n1"",""Link"":""n1"",""Persons"":[{{""Link"":""/personne/fichepersonne_gen_cpersonne=24.html""}},{{""Link"":""{Page}2.html""}}]}}]"));

            new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode", "transfert-personid-to-all-sub-item" });

            var film = MongoContext.Instance.CinemaFactory.GetItems().Single();
            // Actor 23 gets p23, actor 21 stays null because nobody with that link is stored, and
            // the director keeps p9 even though p24 shares its link.
            Assert.Equal(new[] { "p23", null, "p9" }, film.GetAllParticipants().Select(a => a.Id));
            Assert.Equal("p23", MongoContext.Instance.UserConversationFactory.GetItems().Single().Movies.Elements[0].Roles[1].Person.Id);
            // The relative link for person 24 still resolves to p24, while person 2 is not stored
            // and stays null.
            Assert.Equal(new[] { "p24", null }, MongoContext.Instance.NewsCollectionFactory.GetItems().Single().Persons.Select(a => a.Id));
        }

        [Fact]
        public void ProfilPhotoPropagerChangesOnlyThePersonsEntriesAndTheGivenUsers()
        {
            StandIns.SetData(("cinemas", Films), ("userConversations", Users("u1", "u2")));
            var films = MongoContext.Instance.CinemaFactory.GetItems().Cast<Film>().ToList();
            // The propager is built for user u1 only and the given films, so other users' roles
            // must stay untouched.
            var propager = UnityContainerCommon.GetContainer().Resolve<IPersonProfilPhotoPropagerFactory>()
                .GetPersonProfilPhotoPropager(new List<string> { "u1" }, films);

            propager.Propage(new Person { Link = Page + "23.html" });
            // A person without a photo changes nothing, and the actor still shows "old".
            Assert.Equal("old", MongoContext.Instance.CinemaFactory.GetItems().Single().Actors[0].Photo);
            propager.Propage(new Person { Link = Page + "23.html", Photo = "p23.png" });

            Assert.Equal(new[] { "p23.png", "other" }, MongoContext.Instance.CinemaFactory.GetItems().Single().Actors.Select(a => a.Photo));
            // u1's role takes the new photo, while u2, left out of the list, keeps "old".
            Assert.Equal(new[] { "p23.png", "old" }, MongoContext.Instance.UserConversationFactory.GetItems()
                .Select(a => a.Movies.Elements[0].Roles[0].Person.Photo));
        }
    }
}
