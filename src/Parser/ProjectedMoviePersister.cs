namespace CineBot.Parser
{
    using System.Collections.Generic;
    using System.Linq;

    using Common.SharedObject;

    /// <summary>
    /// Sends a batch of projected movies, tagged with one MovieProjectedType, in a single
    /// AddProjectedMovies call. The constructor copies the sequence into a list. IsReady is true
    /// when at least one movie is present.
    /// </summary>
    public class ProjectedMoviePersister : Persisters
    {
        private List<ProjectedMovie> _movies;
        private MovieProjectedType _type;

        public ProjectedMoviePersister(MovieProjectedType type, IEnumerable<ProjectedMovie> movies)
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
            Proxy.AddProjectedMovies(_type, _movies);
        }
    }
}
