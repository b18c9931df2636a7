/*
 * End-to-end checks for the film jobs, which each seed the store through StandIns.SetData, run one
 * mode through Run, and then read back what MongoContext.Instance holds. The cinema-style modes
 * are covered: the plain mode resumes from a saved page index, the always-showing mode merges a
 * week of showtimes into stored films, the releases-of-the-week mode reads its casting
 * differently, and the next mode reuses people already stored. The assertions pin down both the
 * film fields and the people and filmographies created alongside them.
 */
using System;
using System.IO;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Award;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Filmographies;
using Xunit;
using static CineBot.Tests.StandIns;

namespace CineBot.Tests
{
    /// <summary>
    /// xUnit runs classes in the same named collection one after another, never in parallel. These
    /// tests share MongoContext.Instance and files under StandIns.Work, so they must not overlap.
    /// </summary>
    [Collection("stand-ins")]
    public class FilmJobTests
    {
        /// <summary>
        /// Site ends in a slash and each film path starts with one, so film links carry a double
        /// slash. Links are compared as exact strings, so expected values and seeded JSON must be
        /// built from these constants.
        /// </summary>
        public const string Site = "http://www.allocine.fr/";
        public const string Film110 = Site + "/film/fichefilm_gen_cfilm=110.html";
        public const string Film111 = Site + "/film/fichefilm_gen_cfilm=111.html";
        public const string Film112 = Site + "/film/fichefilm_gen_cfilm=112.html";
        public const string Film113 = Site + "/film/fichefilm_gen_cfilm=113.html";
        /// <summary>
        /// Builds a person page link the same way, e.g. PersonLink(13) ends in "cpersonne=13.html"
        /// after the same double slash.
        /// </summary>
        public static string PersonLink(int id) => $"{Site}/personne/fichepersonne_gen_cpersonne={id}.html";

        /// <summary>
        /// Looks up the stored film whose link matches, so a test can inspect one film without
        /// relying on store order.
        /// </summary>
        internal static Cinema Film(string link)
        {
            return MongoContext.Instance.CinemaFactory.GetCinemaByUrl(link);
        }

        [Fact]
        public void CinemaModeResumesFromTheSavedPageAndStoresItsFilmsWithTheirNewPeople()
        {
            StandIns.SetData();
            var index = Path.Combine(StandIns.Work, "driver", "Temp", "beginIndex.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(index));
            File.WriteAllText(index, "1");

            Run("cinema");

            var film = Assert.Single(MongoContext.Instance.CinemaFactory.GetItems());
            Assert.Equal(Film110, film.Link);
            Assert.Equal("Le Grand Voyage", film.Name);
            Assert.Equal(new DateTime(2025, 6, 4), film.ReleaseDate);
            Assert.Equal("Aventure", Assert.Single(film.Categories).Name);
            Assert.Equal("France", film.Nationality);
            // The doubles are compared exactly as a tuple, so a parsed 3.8 must round-trip to the
            // same double.
            Assert.Equal((3.8, 4.1), (film.PressNote, film.SpectatorNote));
            Assert.StartsWith("Deux amis", film.Synopsis);
            Assert.Equal(Site + "img/1101.jpg", film.Photo);
            // Photos are checked in stored order as (height, width) pairs, so both the order and
            // the two dimensions matter.
            Assert.Equal(new[] { (6, 8), (8, 5) }, film.Photos.Select(a => (a.Height, a.Width)));
            Assert.Equal(1234, Assert.Single(film.Videos).ViewNumber);
            // Roles are trimmed before comparing, so surrounding whitespace in a parsed role does
            // not fail the test.
            Assert.Equal(new[] { ("Paul Girard", "Marc"), ("Lucie Morel", "Jeanne") }, film.Actors.Select(a => (a.FullName, a.Role.Trim())));
            Assert.Equal("Anne Lefort", Assert.Single(film.Directors).FullName);
            Assert.Equal("Lucie Morel", Assert.Single(film.Writers).FullName);
            Assert.Equal("Anne Lefort", Assert.Single(film.Producers).FullName);
            var award = Assert.Single(film.Awards);
            // Items[0] must be the nomination and Items[1] the win, so award items keep their
            // parsed order.
            Assert.Equal((12, AwardType.Nomination, AwardType.Win), (award.EditionNumber, award.Items[0].Status, award.Items[1].Status));
            Assert.Equal(new[] { "Cinéclic", "YouTube" }, film.Vods.Select(a => a.Provider));
            Assert.NotNull(film.ParsedDate);
            Assert.Equal("2", File.ReadAllText(index));

            var persons = MongoContext.Instance.PersonFactory.GetItems();
            // Three people exist after the run: the director-producer, the writer-actress and one
            // more actor, each stored once even though two of them hold several jobs.
            Assert.Equal(3, persons.Count);
            // Each participant on the film must carry the Id of the stored person with the same
            // link, which shows participants are tied to stored people rather than left without
            // Ids.
            Assert.All(film.GetAllParticipants(), a => Assert.Equal(persons.Single(p => p.Link == a.Link).Id, a.Id));
            var writer = persons.Single(a => a.Link == PersonLink(13));
            Assert.Equal(new DateTime(1990, 10, 21), writer.Birth);
            // Lucie Morel is both writer and actor, so her filmography has two entries, writer
            // first, and each holds exactly one child pointing back at Film110.
            Assert.Equal(new[] { FilmographyType.Writer, FilmographyType.Actor }, writer.Filmography.Select(a => a.Type));
            Assert.All(writer.Filmography, a => Assert.Equal(Film110, Assert.Single(a.Children).Film.Link));
        }

        [Fact]
        public void CinemaAlwaysShowingModeStoresTheWeekOfShowtimesAndTheRecentCriticsAndReplacesTheStoredFilm()
        {
            // Builds the JSON for one projecting day, offset from today by days, with one room, a
            // VF format and one seance recorded three hours ago. Extra format JSON can be appended
            // through formats, e.g. a "3D" entry.
            string Day(int days, string room, string time, string formats = "") => $@"{{""Date"":""{DateTime.Today.AddDays(days):s}"",""Rooms"":[{{""Name"":""{room}"",
""Formats"":[{{""Name"":""VF"",""Seances"":[{{""Time"":""{time}"",""DateRecorded"":""{DateTime.Now.AddHours(-3):s}""}}]}}{formats}]}}]}}";
            // The seed holds c110 under an old name and c113 with two days: yesterday at one room
            // and tomorrow at another room that also has a 3D format.
            StandIns.SetData(("cinemas", $@"[{{""Id"":""c110"",""Link"":""{Film110}"",""Name"":""Ancien titre""}},
{{""Id"":""c113"",""Link"":""{Film113}"",""ProjectingDays"":[{Day(-1, "Pathé Wepler", "18:45")},{Day(1, "UGC Ciné Cité Les Halles", "14:00", @",{""Name"":""3D""}")}]}}]"));

            Run("cinemaalwaysshowing");

            var films = MongoContext.Instance.CinemaFactory.GetItems();
            // Three films after the run: the two seeded ones plus Film112, which the run adds.
            Assert.Equal(3, films.Count);
            var showing = Film(Film113);
            // Range(-1, 8) yields offsets -1 through 6, so the film must hold yesterday's seeded
            // day plus today and the six days after it, eight dates in all.
            Assert.Equal(Enumerable.Range(-1, 8).Select(a => DateTime.Today.AddDays(a)), showing.ProjectingDays.Select(a => a.Date).OrderBy(a => a));
            var tomorrow = showing.ProjectingDays.Single(a => a.Date == DateTime.Today.AddDays(1)).Rooms;
            // Tomorrow ends with three rooms, and the first has only VF. The seeded 3D format on
            // that day is no longer there after the merge.
            Assert.Equal((3, "VF"), (tomorrow.Count, Assert.Single(tomorrow[0].Formats).Name));
            var rooms = showing.ProjectingDays.Single(a => a.Date == DateTime.Today.AddDays(6)).Rooms;
            // Tags.SingleOrDefault gives null when a room has no tag, and Lat is null for rooms
            // without coordinates. Only the UGC room carries both a tag and a latitude.
            Assert.Equal(new[] { ("Pathé Wepler", "Pathé", null), ("UGC Ciné Cité Les Halles", "UGC", "48.8625"), ("Le Grand Rex", null, null) }, rooms.Select(a => (a.Name, a.Tags.SingleOrDefault(), a.Lat)));
            Assert.Equal("18:45", Assert.Single(Assert.Single(rooms[0].Formats).Seances).Time);
            Assert.Equal(new[] { ("VF", "14:00 20:30"), ("VOST", "17:15") }, rooms[1].Formats.Select(a => (a.Name, string.Join(" ", a.Seances.Select(b => b.Time)))));
            // Only one projection room is stored, the one whose coordinates appear on the day's
            // room list.
            var room = Assert.Single(MongoContext.Instance.ProjectionRoom.GetItems());
            Assert.Equal(("UGC Ciné Cité Les Halles", "48.8625", "2.3457"), (room.Name, room.Lat, room.Long));
            Assert.Equal((4, 100.0), showing.SpectatorCritics.Notes.Select(a => (a.Note, a.VotersCountPourcent)).Single());
            Assert.Equal("Nina", MongoContext.Instance.CommentatorCollectionFactory.GetItems().Single().FullName);
            var film = Film(Film110);
            // The film keeps its seeded Id "c110" while its old name is replaced by the parsed
            // one, so replacing the stored film keeps its identity.
            Assert.Equal(("c110", "Le Grand Voyage", 2), (film.Id, film.Name, film.Actors.Count));
            Assert.Empty(film.Videos);
            var bare = Film(Film112);
            // Film112 is stored with only its basic fields. It has no photos, Awards stays null,
            // and ParsedDate is still set.
            Assert.Equal(("Nuit d'hiver", new DateTime(2025, 12, 3), 2.5), (bare.Name, bare.ReleaseDate, bare.PressNote));
            Assert.Empty(bare.Photos);
            Assert.Null(bare.Awards);
            Assert.NotNull(bare.ParsedDate);
        }

        [Fact]
        public void CinemaReleasesOfTheWeekModeReadsTheCastingFromTableRows()
        {
            StandIns.SetData();

            Run("cinemareleasesoftheweek");

            var film = Film(Film111);
            // In this mode the casting comes from table rows, so the single actor's role is read
            // as is, without trimming.
            Assert.Equal("Le père", Assert.Single(film.Actors).Role);
            Assert.Equal("Lucie Morel", Assert.Single(film.Directors).FullName);
            Assert.Equal("YouTube", Assert.Single(film.Vods).Provider);
            Assert.Empty(film.Photos);
            Assert.NotNull(Film(Film112));
            // Only two people are stored after this mode, against three in the plain cinema mode.
            Assert.Equal(2, MongoContext.Instance.PersonFactory.GetItems().Count);
        }

        [Fact]
        public void CinemaNextModeUsesThePeopleAlreadyStored()
        {
            // Person 11 is seeded with Id "p11", so the parsed director with the same link must
            // reuse that Id instead of getting a new one.
            StandIns.SetData(("persons", $@"[{{""Id"":""p11"",""Link"":""{PersonLink(11)}"",""FullName"":""Anne Lefort""}}]"));

            Run("cinemanext");

            var film = Film(Film110);
            Assert.Equal("p11", Assert.Single(film.Directors).Id);
            // The award's second item, the win, names the same stored person, so award persons are
            // matched by link too.
            Assert.Equal("p11", Assert.Single(film.Awards.Single().Items[1].Persons).Id);
            Assert.NotNull(Film(Film112));
            var persons = MongoContext.Instance.PersonFactory.GetItems();
            Assert.Equal(3, persons.Count);
            // The reused person gains producer and director filmography entries in that order,
            // while the person count stays at three.
            Assert.Equal(new[] { FilmographyType.Producer, FilmographyType.Director }, persons.Single(a => a.Id == "p11").Filmography.Select(a => a.Type));
        }
    }
}
