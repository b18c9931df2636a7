/*
 * Enumerates the series photo parser kinds: IMDB or Allocine.
 */
namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public enum SeriesPhotoParserType
    {
        IMDB,
        Allocine
    }
}
