/*
 * Checks the feed-driven modes: trailer mode stores one trailer per feed film that is already
 * stored with a photo. The projected-movie modes store their films with the projection type that
 * matches the mode. Each test seeds through StandIns.SetData, runs one mode and reads the
 * resulting collection.
 */
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Xunit;
using static CineBot.Tests.StandIns;

namespace CineBot.Tests
{
    [Collection("stand-ins")]
    public class RssJobTests
    {
        /// <summary>
        /// c101 has a photo and c102 does not, so only c101 should get a trailer.
        /// </summary>
        private const string Films = @"[
{""Id"":""c101"",""Link"":""http://www.allocine.fr//film/fichefilm_gen_cfilm=101.html"",""Name"":""Le Phare du bout du monde"",""Photo"":""http://www.allocine.fr/img/film101.jpg""},
{""Id"":""c102"",""Link"":""http://www.allocine.fr//film/fichefilm_gen_cfilm=102.html"",""Name"":""Les Jardins suspendus""}]";

        [Fact]
        public void TrailerModeStoresATrailerOnlyForFilmsStoredWithAPhoto()
        {
            StandIns.SetData(("cinemas", Films));

            Run("trailer");

            var trailer = Assert.Single(MongoContext.Instance.TrailerCollectionFactory.GetItems());
            // The trailer link carries the film number 101 from the film's link, and its image is
            // the stored film photo.
            Assert.Equal("http://www.allocine.fr/video/player_gen_cmedia=501&cfilm=101.html", trailer.Link);
            Assert.Equal("Le Phare du bout du monde - bande-annonce", trailer.Title);
            Assert.Equal("http://www.allocine.fr/img/film101.jpg", trailer.Image);
        }

        [Fact]
        public void MoviesThisWeekModeStoresTheFilmsUnderThisWeek()
        {
            StandIns.SetData();

            Run("moviesThisWeek");

            var movies = MongoContext.Instance.ProjectedMovies.GetItems();
            // Films are stored in this order, each with a double-slash link exactly as written
            // here.
            Assert.Equal(new[] { "http://www.allocine.fr//film/fichefilm_gen_cfilm=101.html", "http://www.allocine.fr//film/fichefilm_gen_cfilm=102.html" }, movies.Select(a => a.Link));
            Assert.All(movies, a => Assert.Equal(MovieProjectedType.thisWeek, a.Type));
        }

        [Fact]
        public void MoviesAlwaysProjectedModeStoresTheFilmsUnderAlways()
        {
            StandIns.SetData();

            Run("moviesAlwaysProjected");

            var movies = MongoContext.Instance.ProjectedMovies.GetItems();
            // This mode stores three films, all typed as always projected.
            Assert.Equal(3, movies.Count);
            Assert.All(movies, a => Assert.Equal(MovieProjectedType.always, a.Type));
        }
    }
}
