/*
 * Stores one Series through SeriesFactory, adding it when its Id is empty and updating it
 * otherwise. IsReady only checks that a series was given, and Persist does not consult it.
 */
using Common.Datas;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;

namespace Common.Persisters
{
    public class SeriesPersisters : Persister
    {
        private readonly Series _series;
        private string _url;

        public SeriesPersisters(Series series)
        {
            _series = series;
        }

        public override bool IsReady()
        {
            return  _series != null;
        }

        public override void Persist()
        {
            if (_series.Id.IsNullOrEmpty())
                MongoContext.Instance.SeriesFactory.Add(_series);
                else
                MongoContext.Instance.SeriesFactory.Update(_series);
        }
    }
}
