/*
 * Reads films from the stored cinema collection; the single lookups return the first match or
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;

namespace Common.Providers.Movies
{
    public class MoviesProvider : IMoviesProvider
    {
        /// <summary>
        /// The stored films from start, offset of them.
        /// </summary>
        public IEnumerable<Cinema> GetMovies(int start, int offset)
        {
            // offset is a count, not an end: GetMovies(40, 20) skips forty films and returns up to
            // twenty, in stored order.
            return MongoContext.Instance.CinemaFactory.GetItems().Skip(start).Take(offset).ToList();
        }

        public Cinema GetMovieByUrl(string url)
        {
            return MongoContext.Instance.CinemaFactory.GetCinemaByUrl(url);
        }

        public Cinema GetMovieById(string id)
        {
            return MongoContext.Instance.CinemaFactory.GetItems().FirstOrDefault(a => a.Id == id);
        }
    }
}
