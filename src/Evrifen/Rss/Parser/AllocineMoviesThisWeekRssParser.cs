/*
 * Points the shared Allocine parser at the weekly releases feed and runs it under the
 * moviesThisWeek parser type.
 */
using CineBot.Rss.Parser;

namespace Evrifen.Rss.Parser
{
    public class AllocineMoviesThisWeekRssParser : AllocineRssParser
    {
        protected override string Url
        {
            get { return "http://rss.allocine.fr/ac/cine/cettesemaine"; }
        }

        public override void Parse()
        {
            Parse(RssParserType.moviesThisWeek);
        }
    }
}
