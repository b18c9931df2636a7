/*
 * Contract for reading stored films: a page of them, or one by link or id.
 */
using System.Collections.Generic;
using Common.SharedObject.Cinemas;

namespace Common.Providers.Movies
{
    public interface IMoviesProvider
    {
        IEnumerable<Cinema> GetMovies(int start, int offset);
        Cinema GetMovieByUrl(string url);
        Cinema GetMovieById(string id);
    }
}
