/*
 * Stored cinema films with a lookup by link that returns the first film whose link equals the url,
 * or null.
 */
using System.Linq;
using Common.SharedObject.Cinemas;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    public class CinemaCollectionFactory : CollectionFactory<Cinema>
    {
        public CinemaCollectionFactory(DocumentCollection<Cinema> collection) : base(collection)
        {
        }

        public Cinema GetCinemaByUrl(string url)
        {
            return Collection.Find(a => a.Link == url).FirstOrDefault();
        }
    }
}
