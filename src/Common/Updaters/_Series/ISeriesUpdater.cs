/*
 * Contract for storing one series, implemented by SeriesUpdater.
 */
using Common.SharedObject.ESeries;

namespace Common.Updaters._Series
{
    public interface ISeriesUpdater
    {
        void Update(Series series);
    }
}
