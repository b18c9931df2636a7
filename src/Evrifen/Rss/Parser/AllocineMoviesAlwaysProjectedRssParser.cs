/*
 * Reads the Allocine always-showing feed; its moviesAlwaysProjected type makes RssPersisterFabric
 * pick a ProjectedMoviePersister with MovieProjectedType.always.
 */
using CineBot.Rss.Parser;
using Evrifen.Teamcity.Loggers;

namespace Evrifen.Rss.Parser
{
    public class AllocineMoviesAlwaysProjectedRssParser : AllocineRssParser
    {
        protected override string Url
        {
            get { return "http://rss.allocine.fr/ac/cine/alaffiche"; }
        }

        public AllocineMoviesAlwaysProjectedRssParser(IProviderLogger logger) : base(logger)
        {

        }

        public override void Parse()
        {
           // Passes this feed's type to the inherited Parse overload.
           Parse(RssParserType.moviesAlwaysProjected);
        }
    }
}
