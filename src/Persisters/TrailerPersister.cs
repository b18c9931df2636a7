/*
 * Bulk-stores trailers with one AddTrailers call. The constructor copies the input into a list,
 * and IsReady is true only when that list holds at least one trailer.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace Common.Persisters
{
    public class TrailerPersister : Persister
    {
        private readonly List<Trailer> _trailers;

        public TrailerPersister(IEnumerable<Trailer> trailers)
        {
            _trailers = trailers.ToList();
        }

        public override bool IsReady()
        {
            return _trailers.Any();
        }

        public override void Persist()
        {
            MongoContext.Instance.TrailerCollectionFactory.AddTrailers(_trailers);
        }
    }
}
