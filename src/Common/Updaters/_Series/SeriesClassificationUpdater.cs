using Common.Datas;
using Common.Providers._Series;

namespace Common.Updaters._Series
{
    public class SeriesClassificationUpdater : ISeriesClassificationUpdater
    {
        /// <summary>
        /// Stores the ranking in place of the stored one of the same type.
        /// </summary>
        public void Update(SeriesClassification classification)
        {
            classification.Id = new SeriesClassificationProvider().GetClassificationByType(classification.Type)?.Id ?? classification.Id;
            MongoContext.Instance.SeriesClassificationFactory.Update(classification);
        }
    }
}
