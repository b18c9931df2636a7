/*
 * Enumerates the episode photo parser kinds, one per site: Allocine or Imdb.
 */
namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public enum IEpisodePhotosParserType
    {
        Allocine,
        Imdb
    }
}
