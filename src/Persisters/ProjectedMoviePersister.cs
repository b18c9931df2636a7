/*
 * Bulk-stores ProjectedMovie items under one MovieProjectedType through ProjectedMovies.AddMovies.
 * The constructor copies the input into a list so the sequence is enumerated once. IsReady
 * requires at least one movie.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject;

namespace Common.Persisters
{
    public class ProjectedMoviePersister : Persister
    {
        private readonly List<ProjectedMovie>  _movies;
        /// <summary>
        /// One type applies to every movie in the batch.
        /// </summary>
        private readonly MovieProjectedType _type;

        public ProjectedMoviePersister(MovieProjectedType type, IEnumerable<ProjectedMovie>  movies)
        {
            _type = type;
            _movies = movies.ToList();
        }

        public override bool IsReady()
        {
            return _movies.Any();
        }

        public override void Persist()
        {
            MongoContext.Instance.ProjectedMovies.AddMovies( _type, _movies);
        }
    }
}
