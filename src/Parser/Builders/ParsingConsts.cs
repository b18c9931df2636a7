/*
 * Holds the base URLs for Allocine, over HTTP with a trailing slash, and for IMDb, over HTTPS
 * without one.
 */
namespace CineBot.Parser.Builders
{
    public static class ParsingConsts
    {
        public const string AllocineUrl = "http://www.allocine.fr/";
        public const string IMDBUrl = "https://www.imdb.com";
    }
}
