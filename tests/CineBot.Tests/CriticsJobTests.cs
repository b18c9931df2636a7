using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.Datas;
using Common.FilesMapper;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using Xunit;
using static CineBot.Tests.StandIns;

namespace CineBot.Tests
{
    [Collection("stand-ins")]
    public class CriticsJobTests
    {
        private const string Film = "http://www.allocine.fr//film/fichefilm_gen_cfilm=401.html";

        private const string Films = @"[
{""Id"":""c401"",""Link"":""http://www.allocine.fr//film/fichefilm_gen_cfilm=401.html"",""Name"":""La Maison des dunes"",""ReleaseDate"":""2025-06-04T00:00:00""},
{""Id"":""c402"",""Link"":""http://www.allocine.fr//film/fichefilm_gen_cfilm=402.html"",""Name"":""Pas encore sorti"",""ReleaseDate"":""2099-01-01T00:00:00""}]";

        [Fact]
        public void CriticsModeStoresTheCommentatorsOfEveryLoadedCommentAndTheRatingOfReleasedFilms()
        {
            StandIns.SetData(("cinemas", Films));

            Run("critics");

            // Sorted by link, each commentator must hold exactly one critic, so the expected
            // comments follow the order of their commentators' links.
            var critics = MongoContext.Instance.CommentatorCollectionFactory.GetItems().OrderBy(a => a.Link).Select(a => Assert.Single(a.Critics)).ToList();
            Assert.Equal(new[] { "Un chef-d'œuvre, je le reverrai.", "Un bon film, sans plus.", "Je me suis ennuyé du début à la fin." }, critics.Select(a => a.Comment));
            Assert.Equal(new[] { MovieOpinionEnum.Excellent, MovieOpinionEnum.JustGood, MovieOpinionEnum.Bad }, critics.Select(a => a.Opinion));
            Assert.Equal(new[] { new DateTime(2025, 7, 2, 20, 15, 0), new DateTime(2025, 6, 14, 18, 0, 0), new DateTime(2025, 6, 1, 9, 30, 0) }, critics.Select(a => a.Date));
            Assert.All(critics, a => Assert.Equal(Film, a.MovieLink));
            var films = MongoContext.Instance.CinemaFactory.GetItems();
            // The expected 3.0 comes from one Excellent, one JustGood and one Bad opinion, all on
            // c401.
            Assert.Equal(3.0, films.Single(a => a.Id == "c401").CriticsFromComments.Note);
            Assert.Null(films.Single(a => a.Id == "c402").CriticsFromComments);
        }

        [Fact]
        public void SpectatorsCriticsModeStoresTheStarBreakdownAndTheReviewersOfEveryPageKeepingTheirOtherCriticsWhateverTheCulture()
        {
            StandIns.SetData(("cinemas", Films), ("commentators", @"[{""Id"":""m401"",""Link"":""http://www.allocine.fr//membre-401/"",""FullName"":""Paul"",""Critics"":[{""MovieLink"":""http://www.allocine.fr//film/fichefilm_gen_cfilm=409.html"",""Comment"":""Beau.""}]}]"));

            var culture = CultureInfo.DefaultThreadCurrentCulture;
            // Running under en-US checks that stored decimals such as 15.4 and 3.7 do not depend
            // on the thread culture; the finally block puts the saved default back for the tests
            // that follow.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Run("spectators-critics");
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = culture;
            }

            var film = MongoContext.Instance.CinemaFactory.GetItems().Single(a => a.Id == "c401");
            Assert.Equal(new[] { (1, 15.4, 1), (5, 50.0, 2) }, film.SpectatorCritics.Notes.Select(a => (a.Note, a.VotersCountPourcent, a.VotersCount)));
            Assert.Equal(3.7, film.SpectatorCritics.CriticsFromComments.Note);
            var reviewers = MongoContext.Instance.CommentatorCollectionFactory.GetItems().OrderBy(a => a.Link).ToList();
            // Paul was seeded with one critic on film 409 under the name "Paul" and comes back as
            // "Paul D." with two critics, so the parsed reviewer keeps the critic already stored
            // for him.
            Assert.Equal(new[] { "Paul D.", "Lise", "Marc" }, reviewers.Select(a => a.FullName));
            Assert.Equal(2, reviewers[0].Critics.Count);
            Assert.Equal(4.5, reviewers[1].Critics.Single().Note);
            var critic = reviewers[2].Critics.Single();
            Assert.Equal((Film, 1.0, MovieOpinionEnum.Bad, new DateTime(2025, 7, 3), "Trop long, je me suis ennuyé."), (critic.MovieLink, critic.Note, critic.Opinion, critic.Date, critic.Comment));
            Assert.Null(MongoContext.Instance.CinemaFactory.GetItems().Single(a => a.Id == "c402").SpectatorCritics);
        }

        [Theory]
        [InlineData("Magnifique, à voir absolument !", MovieOpinionEnum.Excellent)]
        [InlineData("Un BON film", MovieOpinionEnum.JustGood)]
        [InlineData("Pas terrible", MovieOpinionEnum.Bad)]
        [InlineData("Rien à en dire", MovieOpinionEnum.None)]
        public void OpinionMapperMatchesTheListedKeysWhateverTheBlanksAndCase(string text, MovieOpinionEnum opinion)
        {
            // Each text must map as listed: case is ignored, as in "BON", and a text with no
            // listed key gives None.
            Assert.Equal(opinion, FilesOpinionMapper.Instance.GetOpinion(text));
        }

        /// <summary>
        /// Builds a commentator whose critics carry only a film link and an opinion, enough input
        /// for the rating factory tests below.
        /// </summary>
        private static Commentator CommentatorWith(params (string link, MovieOpinionEnum opinion)[] critics)
        {
            return new Commentator { Critics = critics.Select(a => new EntityCritics { MovieLink = a.link, Opinion = a.opinion }).ToList() };
        }

        [Fact]
        public void RatingFromCommentsCountsOnlyTheOpinionsOnTheFilm()
        {
            // The Bad opinion is on another film, so BadCount stays 0. The None opinion still
            // counts in CommentsCount, giving 3 comments but only two rated opinions.
            var factory = new CriticsFromCommentsFactory(new List<Commentator> { CommentatorWith((Film, MovieOpinionEnum.Excellent), ("other", MovieOpinionEnum.Bad)), CommentatorWith((Film, MovieOpinionEnum.JustGood)), CommentatorWith((Film, MovieOpinionEnum.None)) }, Film);

            factory.SetUpCritics();

            Assert.Equal((1, 1, 0, 3, 4.0), (factory.CriticsFromComments.ExcellentCount, factory.CriticsFromComments.JustGoodCount, factory.CriticsFromComments.BadCount, factory.CriticsFromComments.CommentsCount, factory.CriticsFromComments.Note));
            Assert.True(factory.CriticsFromComments.IsReady());
        }

        [Fact]
        public void RatingFromCommentsWithNoOpinionIsNotReady()
        {
            // Here there is one comment and no Excellent, JustGood or Bad opinion, so IsReady must
            // be false, unlike the case above with two such opinions.
            var factory = new CriticsFromCommentsFactory(new List<Commentator> { CommentatorWith((Film, MovieOpinionEnum.None)) }, Film);

            factory.SetUpCritics();

            Assert.False(factory.CriticsFromComments.IsReady());
        }
    }
}
