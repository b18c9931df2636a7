using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    public class TrailerCollectionFactory : CollectionFactory<Trailer>
    {
        public TrailerCollectionFactory(DocumentCollection<Trailer> collection) : base(collection)
        {
        }

        /// <summary>
        /// Adds the trailers whose link is not stored yet.
        /// </summary>
        public void AddTrailers(List<Trailer> trailers)
        {
            var links = new HashSet<string>(GetItems().Select(a => a.Link));
            Add(trailers.Where(a => a != null && !links.Contains(a.Link)).ToList());
        }
    }
}
