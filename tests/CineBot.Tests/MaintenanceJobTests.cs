/*
 * Runs the maintenance modes against seeded users, films and people, checking either the store
 * afterwards or the log messages a mode writes. The JSON helpers build films whose cast always
 * holds Jean and Noe, and users whose notes on one film cover a critic type and both roles. Logged
 * swaps in an in-memory NLog target for one run so tests can assert on messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using NLog;
using NLog.Targets;
using Xunit;
using static CineBot.Tests.StandIns;

namespace CineBot.Tests
{
    [Collection("stand-ins")]
    public class MaintenanceJobTests
    {
        private const string Jean = "http://www.allocine.fr/personne/fichepersonne_gen_cpersonne=1.html";

        private const string Noe = "http://www.allocine.fr/personne/fichepersonne_gen_cpersonne=3.html";

        private const string Persons = @"[{""Id"":""p1"",""Link"":""" + Jean + @""",""FullName"":""Jean Dupont"",""Photo"":""http://www.allocine.fr/img/person1.jpg""}]";

        /// <summary>
        /// Jean is the first actor unless actorLink replaces him, and Noe is always the second.
        /// Tests read Actors[0] and Actors[1] by position.
        /// </summary>
        private static string Film(string id, DateTime releaseDate, string actorLink = Jean)
        {
            return $@"{{""Id"":""{id}"",""Link"":""http://www.allocine.fr//film/fichefilm_gen_cfilm={id}.html"",""Name"":""Film {id}"",""ReleaseDate"":""{releaseDate:s}"",
""Actors"":[{{""Link"":""{actorLink}"",""FullName"":""Jean Dupont""}},{{""Link"":""{Noe}"",""FullName"":""Noé Garnier""}}]}}";
        }

        /// <summary>
        /// The user rates Jean at degree and Noe at 5 - degree. So degree 4 gives Noe 1, and degree
        /// 2 gives Noe 3.
        /// </summary>
        private static string User(string id, string filmId, double degree)
        {
            return $@"{{""Id"":""{id}"",""Movies"":{{""Elements"":[{{""Link"":""http://www.allocine.fr//film/fichefilm_gen_cfilm={filmId}.html"",
""LocalCritics"":{{""Elements"":[{{""Type"":""Scénario"",""Degree"":{degree},""Comment"":""vu""}}]}},
""Roles"":[{{""Person"":{{""Link"":""{Jean}""}},""Degree"":{degree},""Comment"":""juste""}},{{""Person"":{{""Link"":""{Noe}""}},""Degree"":{5 - degree}}}]}}]}}}}";
        }

        private static List<string> Logged(string mode)
        {
            // The layout is the bare message, so assertions can compare whole message strings.
            var target = new MemoryTarget { Layout = "${message}" };
            LogManager.Setup().LoadConfiguration(builder => builder.ForLogger().WriteTo(target));
            try
            {
                Run(mode);
            }
            finally
            {
                // Clearing the configuration in finally detaches the in-memory target even when
                // Run throws, so later tests do not log into it.
                LogManager.Configuration = null;
            }
            // The messages are read after the configuration is reset, from the target that still
            // holds them.
            return target.Logs.ToList();
        }

        [Fact]
        public void DeleteAllOrphanActivitiesKeepsOnlyTheActivitiesOfStoredUsers()
        {
            StandIns.SetData(("userConversations", @"[{""Id"":""u1""}]"),
                ("activities", @"[{""Id"":""a1"",""UserId"":""u1""},{""Id"":""a2"",""UserId"":""u9""}]"));

            Run("delete-all-orphan-activities");

            // a2 belongs to u9, which is not a stored user conversation, so only a1 remains.
            Assert.Equal(new[] { "a1" }, MongoContext.Instance.ActivityFactory.GetItems().Select(a => a.Id));
        }

        [Fact]
        public void CriticsTextToTagsHandsEveryStoredFilmToTheClassifier()
        {
            // One film is twenty years old and one is current. This mode hands over both, in store
            // order.
            StandIns.SetData(("cinemas", $"[{Film("1", DateTime.Now.AddYears(-20))},{Film("2", DateTime.Now)}]"));

            Assert.Contains("classifier stand-in handed 2 films: Film 1, Film 2", Logged("critics-text-to-tags"));
        }

        [Fact]
        public void RecentMoviesCriticsTextToTagsHandsOnlyTheFilmsOfTheWindow()
        {
            // Releases eight months back, one month ahead and seven months ahead. Only the film
            // one month ahead falls inside the window this mode uses.
            StandIns.SetData(("cinemas", $"[{Film("1", DateTime.Now.AddMonths(-8))},{Film("2", DateTime.Now.AddMonths(1))},{Film("3", DateTime.Now.AddMonths(7))}]"));

            Assert.Contains("classifier stand-in handed 1 films: Film 2", Logged("recent-movies-critics-text-to-tags"));
        }

        [Fact]
        public void RefixAllPersonRolePhotoOnAllMoviesPutsThePhotoOnEveryFilm()
        {
            // The second film's first actor has a link with no stored person, so its photo must
            // stay null.
            StandIns.SetData(("persons", Persons), ("cinemas", $"[{Film("1", DateTime.Now.AddYears(-80))},{Film("2", DateTime.Now, "http://www.allocine.fr/personne/other.html")}]"));

            Run("refix-all-person-role-photo-on-all-movies");

            var films = MongoContext.Instance.CinemaFactory.GetItems();
            Assert.Equal("http://www.allocine.fr/img/person1.jpg", films[0].Actors[0].Photo);
            Assert.Null(films[1].Actors[0].Photo);
        }

        [Fact]
        public void RefixAllPersonRolePhotoOnActualMoviesPropagesToRecentFilmsAndUsers()
        {
            // The eighty-year-old film is outside this mode's reach and the one-year-old film is
            // inside. The stored user's role for Jean should gain the photo too.
            StandIns.SetData(("persons", Persons), ("userConversations", $"[{User("u1", "1", 4)}]"),
                ("cinemas", $"[{Film("1", DateTime.Now.AddYears(-80))},{Film("2", DateTime.Now.AddYears(-1))}]"));

            Run("refix-all-person-role-photo-on-actual-movies");

            var films = MongoContext.Instance.CinemaFactory.GetItems();
            Assert.Null(films[0].Actors[0].Photo);
            Assert.Equal("http://www.allocine.fr/img/person1.jpg", films[1].Actors[0].Photo);
            var user = MongoContext.Instance.UserConversationFactory.GetItems().Single();
            Assert.Equal("http://www.allocine.fr/img/person1.jpg", user.Movies.Elements[0].Roles[0].Person.Photo);
        }

        [Fact]
        public void FixInchoateCriticismMoviesCopiesEachUsersNotesOnceToTheirActors()
        {
            StandIns.SetData(("cinemas", $"[{Film("1", DateTime.Now)}]"), ("userConversations", $"[{User("u1", "1", 4)},{User("u2", "1", 2)}]"));

            Run("fix-inchoate-criticism-movies");
            // Running the mode a second time must not add the notes again, as the exact item lists
            // below show.
            Run("fix-inchoate-criticism-movies");

            var film = MongoContext.Instance.CinemaFactory.GetItems().Single();
            var element = Assert.Single(film.LocalCritics.EvaluateElements);
            Assert.Equal("Scénario", element.Type);
            // Both users' critic notes are gathered under one "Scénario" element, with noter and
            // note in user order.
            Assert.Equal(new[] { ("u1", 4.0), ("u2", 2.0) }, element.Items.Select(a => (a.Noter, a.Note)));
            Assert.Equal(new[] { ("u1", 4.0), ("u2", 2.0) }, film.Actors[0].EvaluateElement.Items.Select(a => (a.Noter, a.Note)));
            // Noe's notes are 5 - degree: 1 for u1, who gave 4, and 3 for u2, who gave 2.
            Assert.Equal(new[] { ("u1", 1.0), ("u2", 3.0) }, film.Actors[1].EvaluateElement.Items.Select(a => (a.Noter, a.Note)));
        }

        [Fact]
        public void PingLacriticoReachesTheSite()
        {
            StandIns.SetData();

            Assert.Contains("pinger stand-in: http://lacritico.example/ answered 200", Logged("ping-lacritico"));
        }

        [Theory]
        [InlineData("wakeup")]
        [InlineData("updatecache")]
        public void WakeupAndUpdateCacheSendTheirActionToTheApi(string mode)
        {
            StandIns.SetData();

            // The mode name itself appears in the message, so each case checks that its own action
            // was sent.
            Assert.Contains($"API wrapper stand-in: {mode} answered 200", Logged(mode));
        }

        [Theory]
        [InlineData("provider-by-google")]
        [InlineData("provider-by-senscritique")]
        [InlineData("provider-by-cinetrafic")]
        public void ProviderModesRunTheirParser(string mode)
        {
            StandIns.SetData();

            Assert.Contains($"provider parser stand-in asked to parse with '{mode}'", Logged(mode));
        }
    }
}
