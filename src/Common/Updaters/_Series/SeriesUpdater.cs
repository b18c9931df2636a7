/*
 * Stores the series as given through the shared MongoContext's series factory; unlike the ranking
 * updater, it looks up no stored id first.
 */
using Common.Datas;
using Common.SharedObject.ESeries;

namespace Common.Updaters._Series
{
    public class SeriesUpdater : ISeriesUpdater
    {
        public void Update(Series series)
        {
            MongoContext.Instance.SeriesFactory.Update(series);
        }
    }
}
