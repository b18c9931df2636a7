/*
 * Integration tests run AllocineProcessor in its "series" and "classification-series" modes, then
 * read the stored results back through the MongoContext factories. Each of these tests first
 * writes its starting collections with StandIns.SetData, and the processor fetches pages from the
 * local server that the shared fixture starts. Two smaller tests call AllocineFilmStatusProvider
 * and EpisodeWithoutLinkBuilder directly. All of these tests share one fixture and working folder,
 * so they run one after another.
 */
using System;
using System.Linq;
using CineBot.Parser.Builders.AllocineSeriesBuilders;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using CineBot.Processors;
using Common.Datas;
using Common.Providers._Series;
using Common.SharedObject;
using Common.SharedObject.Award;
using Common.SharedObject.Filmographies;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using Xunit;

namespace CineBot.Tests
{
    /// <summary>
    /// Joins the collection whose fixture prepares the working folder, the environment and the
    /// local server before any test here runs.
    /// </summary>
    [Collection("stand-ins")]
    public class SeriesJobTests
    {
        /// <summary>
        /// Is the prefix of every stored series link, and the tests strip it to key series by page
        /// name.
        /// </summary>
        private const string Link = "http://www.allocine.fr//series/ficheserie_gen_cserie=";

        /// <summary>
        /// Builds a JSON array of series records in the form SetData writes. For example,
        /// Series("303") gives one record with Id "s303", Link ending "303.html", Name "Série 303"
        /// and Status "Finished". Doubled braces and doubled quotes are escapes in the verbatim
        /// interpolated string.
        /// </summary>
        private static string Series(params string[] ids)
        {
            return "[" + string.Join(",", ids.Select(id => $@"{{""Id"":""s{id}"",""Link"":""{Link}{id}.html"",""Name"":""Série {id}"",""Status"":""Finished""}}")) + "]";
        }

        [Fact]
        public void SeriesModeStoresTheListedSeriesWithTheirPagesAndLeavesAFinishedOneAsItWas()
        {
            // Only series 303 is stored beforehand, yet 301, 302 and 304 are asserted below, so
            // those come from the pages the mode reads.
            StandIns.SetData(("series", Series("303")));

            new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode", "series" });

            // Keys each series by its link minus the prefix, so "…cserie=301.html" becomes
            // "301.html".
            var series = MongoContext.Instance.SeriesFactory.GetItems().ToDictionary(a => a.Link.Replace(Link, ""));
            var people = MongoContext.Instance.PersonFactory.GetItems().ToDictionary(a => a.FullName, a => a.Id);
            // Exactly five people must be stored, so the same person met on several pages is
            // stored once.
            Assert.Equal(new[] { "Claire Morvan", "Inès Garnier", "Léa Fabre", "Marc Aubert", "Paul Lenoir" }, people.Keys.OrderBy(a => a));

            var first = series["301.html"];
            // Compares seven fields as one tuple, so a failure shows every value together.
            Assert.Equal(("Les Veilleurs du port", FilmStatus.InProduction, 2021, "Française", "52 min", 3.8, 4.1), (first.Name, first.Status, first.ProductionYear, first.Nationality, first.Format, first.PressNote, first.SpectatorNote));
            Assert.Equal("http://www.allocine.fr/img/serie301.jpg", first.Photo);
            Assert.Equal(new[] { "Drame", "Policier" }, first.Categories.Select(a => a.Name));
            Assert.Equal(new[] { (people["Claire Morvan"], "Claire Morvan") }, first.Creators.Select(a => (a.Id, a.FullName)));
            Assert.Equal(new[] { "Canal Ouest", "Mer TV" }, first.Channels.Select(a => a.Name));
            // The single award must hold a nomination followed by a win, and the nomination links
            // a stored person by Id.
            var award = Assert.Single(first.Awards);
            Assert.Equal(12, award.EditionNumber);
            Assert.Equal(new[] { AwardType.Nomination, AwardType.Win }, award.Items.Select(a => a.Status));
            Assert.Equal(new[] { people["Claire Morvan"] }, award.Items[0].Persons.Select(a => a.Id));

            Assert.Equal(new[] { 1, 2 }, first.Seasons.Select(a => a.Position));
            var season = first.Seasons[0];
            Assert.Equal((FilmStatus.Finished, new DateTime(2021, 3, 5)), (season.Status, season.ProductionDate));
            // The expected role keeps its leading space, so roles are compared as exact strings.
            Assert.Equal(new[] { (people["Paul Lenoir"], " Yann"), (people["Inès Garnier"], "Maud") }, season.Actors.Select(a => (a.Id, a.Role)));
            Assert.Equal(people["Léa Fabre"], Assert.Single(season.Writers).Id);
            Assert.Equal(people["Claire Morvan"], Assert.Single(season.Producers).Id);
            Assert.Equal(people["Marc Aubert"], Assert.Single(season.Directors).Id);
            var video = Assert.Single(season.Videos);
            // The trailer length is 105 seconds, which is 1 minute 45.
            Assert.Equal((VideoType.Trailer, TimeSpan.FromSeconds(105)), (video.Type, video.Time));
            Assert.Equal(VideoType.Sequence, Assert.Single(first.Seasons[1].Videos).Type);

            Assert.Equal(new[] { (1, "La relève - partie 1"), (2, " La nuit du feu") }, season.Episodes.Select(a => (a.Position, a.Name)));
            var episode = season.Episodes[0];
            Assert.Equal(new DateTime(2021, 3, 5), episode.BroadcastDate);
            Assert.Equal(people["Marc Aubert"], Assert.Single(episode.Directors).Id);
            Assert.Equal(people["Léa Fabre"], Assert.Single(episode.Writers).Id);
            Assert.Equal(2, episode.Actors.Count);
            var photo = Assert.Single(episode.Photos);
            // The photo's height and width are asserted as 3 and 4, in that order.
            Assert.Equal(("http://www.allocine.fr/img/episode3011.png", 3, 4), (photo.Image, photo.Height, photo.Width));
            Assert.Equal(new[] { people["Paul Lenoir"] }, photo.Persons);
            Assert.Equal((2, 3), (season.Episodes[1].Photos[0].Height, season.Episodes[1].Photos[0].Width));

            var second = series["302.html"];
            // A series without a press note is expected to hold 0.0.
            Assert.Equal((FilmStatus.Finished, 2020, "http://www.allocine.fr/img/serie302.jpg", 0.0), (second.Status, second.ProductionYear, second.Photo, second.PressNote));
            Assert.Equal(people["Marc Aubert"], Assert.Single(second.Creators).Id);
            // The nested Single calls require exactly one season, one episode, one photo and one
            // linked person.
            Assert.Equal(people["Inès Garnier"], Assert.Single(Assert.Single(Assert.Single(second.Seasons).Episodes).Photos).Persons.Single());

            var cancelled = series["304.html"];
            Assert.Equal(FilmStatus.ShutDown, cancelled.Status);
            Assert.Empty(cancelled.Channels);

            var finished = series["303.html"];
            // The stored series 303 keeps its placeholder name and a null ParsedDate after the
            // run.
            Assert.Equal(("Série 303", null), (finished.Name, finished.ParsedDate));

            var actor = MongoContext.Instance.PersonFactory.GetItems().Single(a => a.FullName == "Paul Lenoir");
            // The actor's filmography must gain one actor entry whose single child points back to
            // the series, its year and the role.
            var skill = Assert.Single(Assert.Single(actor.Filmography, a => a.Type == FilmographyType.Actor).Children);
            Assert.Equal(("Les Veilleurs du port", 2021, " Yann"), (skill.Film.Name, skill.Year, skill.Value));
        }

        [Fact]
        public void ClassificationSeriesModeStoresTheStoredSeriesOfEachRankingInOrderBeforeTheOldOnes()
        {
            // Three series are stored, and a SeriesNow ranking already holds "s303" and an id with
            // no stored series.
            StandIns.SetData(("series", Series("301", "302", "303")),
                ("seriesClassifications", @"[{""Id"":""k1"",""Type"":""SeriesNow"",""Series"":[""s303"",""old""]}]"));

            new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode", "classification-series" });

            var rankings = MongoContext.Instance.SeriesClassificationFactory.GetItems().ToDictionary(a => a.Type, a => a.Series);
            Assert.Equal(3, rankings.Count);
            // The new SeriesNow order comes first, then the earlier "old" entry. "s303" appears
            // only once, so an id that is already listed is not repeated.
            Assert.Equal(new[] { "s302", "s301", "s303", "old" }, rankings[SeriesClassificationType.SeriesNow]);
            Assert.Equal(new[] { "s301" }, rankings[SeriesClassificationType.SeriesNew]);
            Assert.Equal(new[] { "s303", "s301" }, rankings[SeriesClassificationType.SeriesRenewed]);
        }

        [Theory]
        [InlineData("Terminée", FilmStatus.Finished)]
        [InlineData("En cours", FilmStatus.InProduction)]
        [InlineData("À venir", FilmStatus.Waiting)]
        [InlineData("Annulée", FilmStatus.ShutDown)]
        [InlineData("terminée", FilmStatus.Unknown)]
        public void StatusComesFromTheExactLabel(string label, FilmStatus status)
        {
            Assert.Equal(status, new AllocineFilmStatusProvider().GetStatus(label));
        }

        [Fact]
        public void AnEpisodeWithoutLinkTakesItsPositionAndNameFromItsTitle()
        {
            var card = HtmlNode.CreateNode("<div><div class='meta-title'><span>S02E07 - Le phare</span></div></div>");

            var episode = new EpisodeWithoutLinkBuilder(new TeamcityLogger(NLog.LogManager.GetLogger("tests"))).Build(card);

            // From "S02E07 - Le phare" the position is the episode number 7, not the season 2. The
            // name is the text after the hyphen and keeps its leading space.
            Assert.Equal((7, " Le phare"), (episode.Position, episode.Name));
        }
    }
}
