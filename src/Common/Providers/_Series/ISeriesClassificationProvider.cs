/*
 * Contract for getting the series classification of a given type.
 */
namespace Common.Providers._Series
{
    public interface ISeriesClassificationProvider
    {
        SeriesClassification GetClassificationByType(SeriesClassificationType type);
    }
}
