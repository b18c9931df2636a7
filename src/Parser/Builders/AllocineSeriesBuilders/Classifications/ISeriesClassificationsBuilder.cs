/*
 * Declares a parameterless builder for series classifications, alongside four French title
 * constants that name the weekly top, the all-time best, and the most-awaited new and renewed
 * series lists.
 */
namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Classifications
{
    public static class SeriesClassificationTypeTitle
    {
        public const string TopNow = "Top séries de la semaine";
        public const string TopAllTime = "Les meilleures séries";
        public const string TopNewMostExpected = "Nouvelles séries les plus attendues";
        public const string TopRenewedMostExpected = "Séries renouvelées les plus attendues";
    }

    public interface ISeriesClassificationsBuilder
    {
        void Build();
    }
}
