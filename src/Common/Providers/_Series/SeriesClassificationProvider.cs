/*
 * Finds the stored series classification of a given type.
 */
using System.Linq;
using Common.Datas;

namespace Common.Providers._Series
{
    public class SeriesClassificationProvider : ISeriesClassificationProvider
    {
        public SeriesClassification GetClassificationByType(SeriesClassificationType type)
        {
            // Null when no classification has that type; the first one found when several do.
            return MongoContext.Instance.SeriesClassificationFactory.GetItems().FirstOrDefault(a => a.Type == type);
        }
    }
}
