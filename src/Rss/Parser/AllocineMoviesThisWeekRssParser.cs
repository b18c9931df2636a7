using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Evrifen.Teamcity.Loggers;

namespace CineBot.Rss.Parser
{
    public class AllocineMoviesThisWeekRssParser : AllocineRssParser
    {
        /// <summary>
        /// Feed of films released this week.
        /// </summary>
        protected override string Url => "http://rss.allocine.fr/ac/cine/cettesemaine";

        public AllocineMoviesThisWeekRssParser(IProviderLogger logger) : base(logger) { }

        /// <summary>
        /// Builds every entry as a film with projection type thisWeek.
        /// </summary>
        public override void Parse()
        {
            Parse(RssParserType.moviesThisWeek);
        }
    }
}
