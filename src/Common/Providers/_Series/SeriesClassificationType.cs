/*
 * The rankings a series classification can be; SeriesUnknown is the default.
 */
namespace Common.Providers._Series
{
    public enum SeriesClassificationType
    {
        SeriesUnknown,
        SeriesNow,
        SeriesBest,
        SeriesNew,
        SeriesRenewed
    }
}
