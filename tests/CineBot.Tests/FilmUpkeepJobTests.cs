/*
 * Covers the upkeep modes that revisit stored films, selected with -index and -count arguments.
 * Each test seeds the same three films and then checks which ones gained a ParsedDate and what was
 * filled in. One test shows that a non-numeric count stops the run before any film is touched.
 */
using System;
using System.Linq;
using Common.Datas;
using Xunit;
using static CineBot.Tests.FilmJobTests;
using static CineBot.Tests.StandIns;

namespace CineBot.Tests
{
    [Collection("stand-ins")]
    public class FilmUpkeepJobTests
    {
        /// <summary>
        /// c112 has neither a photo nor awards, c110 has only a release date, and c111 has both a
        /// photo and one award. This gives each mode two candidate films and one it should skip.
        /// </summary>
        private static readonly string Films = $@"[
{{""Id"":""c112"",""Link"":""{Film112}"",""Name"":""Nuit d'hiver""}},
{{""Id"":""c110"",""Link"":""{Film110}"",""Name"":""Le Grand Voyage"",""ReleaseDate"":""2020-06-04T00:00:00""}},
{{""Id"":""c111"",""Link"":""{Film111}"",""Name"":""La Maison des vents"",""Photo"":""{Site}img/film111.jpg"",""Awards"":[{{""Name"":""Prix du public""}}]}}]";

        /// <summary>
        /// Films with a ParsedDate are the ones a run processed, so this returns their links in
        /// store order.
        /// </summary>
        private static string[] Links() => MongoContext.Instance.CinemaFactory.GetItems().Where(a => a.ParsedDate != null).Select(a => a.Link).ToArray();

        [Fact]
        public void CinemaNoHasCompleteModeCompletesTheFilmsWithoutPhotoFromTheIndex()
        {
            StandIns.SetData(("cinemas", Films));

            // Index 1 with count 1 takes a single film. The assertions expect that film to be
            // Film110, not Film112, which is also without a photo.
            Run("cinema-no-has-complete", "-index", "1", "-count", "1");

            Assert.Equal(new[] { Film110 }, Links());
            var film = Film(Film110);
            Assert.Equal(Site + "img/1101.jpg", film.Photo);
            Assert.Equal(2, film.Photos.Count);
        }

        [Fact]
        public void CinemaNoHasCompleteModeStopsOnACountThatIsNotANumber()
        {
            StandIns.SetData(("cinemas", Films));

            // "all" cannot be read as a number, so the run throws FormatException. The empty Links
            // afterwards shows no film was processed before the throw.
            Assert.Throws<FormatException>(() => Run("cinema-no-has-complete", "-index", "0", "-count", "all"));

            Assert.Empty(Links());
        }

        [Fact]
        public void CompleteAwardsModeCompletesTheFilmsWithoutAwardsFromTheIndex()
        {
            // Person 11 is seeded as p11, so the completed award must point at that stored Id.
            StandIns.SetData(("cinemas", Films), ("persons", $@"[{{""Id"":""p11"",""Link"":""{PersonLink(11)}"",""FullName"":""Anne Lefort""}}]"));

            Run("complete-awards", "-index", "1", "-count", "1");

            Assert.Equal(new[] { Film110 }, Links());
            var award = Assert.Single(Film(Film110).Awards);
            Assert.Equal("p11", Assert.Single(award.Items[1].Persons).Id);
            // Film112 matches the same filter but lies outside index 1 with count 1, so its Awards
            // stays null. Film111 keeps its seeded award untouched.
            Assert.Null(Film(Film112).Awards);
            Assert.Equal("Prix du public", Film(Film111).Awards.Single().Name);
        }

        [Fact]
        public void AddVodModeStoresTheFilmsThatGainedMoreThanOneYoutubeOffer()
        {
            StandIns.SetData(("cinemas", Films));

            // Count 2 from index 1 covers more than one film. Only Film110 ends with offers, and
            // Film111 keeps null Vods.
            Run("add-vod", "-index", "1", "-count", "2");

            var film = Film(Film110);
            Assert.Equal(new[] { "http://vod.cineclic.example/le-grand-voyage", "http://www.youtube.example/le-grand-voyage" }, film.Vods.Select(a => a.Link));
            Assert.True(film.AreadyParsed);
            Assert.Null(Film(Film111).Vods);
        }
    }
}
