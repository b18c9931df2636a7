/*
 * Holds one mutable HTML page string shared process-wide by all callers.
 */
namespace CineBot
{
    public static class ParserConst
    {
        public static string CurrentHtmlPage;
    }
}
