/*
 * Stored series with a lookup by link that returns the first series whose link equals the url, or
 * null.
 */
using System.Linq;
using Common.SharedObject.ESeries;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    public class SeriesCollectionFactory : CollectionFactory<Series>
    {
        public SeriesCollectionFactory(DocumentCollection<Series> collection) : base(collection)
        {
        }

        public Series GetSeriesByUrl(string url)
        {
            return Collection.Find(a => a.Link == url).FirstOrDefault();
        }
    }
}
