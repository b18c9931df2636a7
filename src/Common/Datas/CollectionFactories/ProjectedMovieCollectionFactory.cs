/*
 * Stored projected movies, each kept once per link within a projection type.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    public class ProjectedMovieCollectionFactory : CollectionFactory<ProjectedMovie>
    {
        public ProjectedMovieCollectionFactory(DocumentCollection<ProjectedMovie> collection) : base(collection)
        {
        }

        /// <summary>
        /// Stores the movies under the type, once per link.
        /// </summary>
        public void AddMovies(MovieProjectedType type, List<ProjectedMovie> movies)
        {
            var links = new HashSet<string>(GetItems().Where(a => a.Type == type).Select(a => a.Link));
            // HashSet.Add returns false for a link already present, so it filters both links
            // stored under the type and repeats within the batch: with x stored, a batch x, x, y
            // adds only y.
            Add(movies.Where(a => a != null && links.Add(a.Link)).ToList());
        }
    }
}
