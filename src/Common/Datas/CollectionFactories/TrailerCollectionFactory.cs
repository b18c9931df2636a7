using System.Collections.Generic;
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
            AddUnstored(trailers, a => a.Link);
        }
    }
}
