/*
 * Enumerates four RSS parser kinds: news, trailer, and two movie listings.
 */
namespace CineBot.Rss.Parser
{
    public enum RssParserType
    {
        news,
        trailer,
        moviesThisWeek,
        moviesAlwaysProjected
    }

}
