/*
 * Contract for storing one series ranking, implemented by SeriesClassificationUpdater.
 */
using Common.Providers._Series;

namespace Common.Updaters._Series
{
    public interface ISeriesClassificationUpdater
    {
        void Update(SeriesClassification classification);
    }
}
