/*
 * Reads the Allocine upcoming-trailers feed; its trailer type makes RssPersisterFabric pick a
 * TrailerPersister for the parsed models.
 */
using CineBot.Rss.Parser;
using Evrifen.Teamcity.Loggers;

namespace Evrifen.Rss.Parser
{
    public class AllocineTrailerRssParser : AllocineRssParser
    {
        protected override string Url
        {
            get { return "http://rss.allocine.fr/ac/bandesannonces/prochainement"; }
        }

        public AllocineTrailerRssParser(IProviderLogger logger) : base(logger)
        {

        }

        public override void Parse()
        {
           // Hands the trailer type to the inherited overload that takes one.
           Parse(RssParserType.trailer);
        }
    }
}
