/*
 * Points the shared parser at the news feed address and runs it with the news type, so entries
 * become News models.
 */
using Common.SharedObject;
using Common.SharedObject.ENews;
using Evrifen.Rss.Parser;
using Evrifen.Teamcity.Loggers;

namespace CineBot.Rss.Parser
{
    public class AllocineNewsRssParser : AllocineRssParser
    {
        protected override string Url => "http://rss.allocine.fr/ac/actualites/";

        public AllocineNewsRssParser(IProviderLogger logger) : base(logger) { }

        public override void Parse()
        {
            Parse(RssParserType.news);
        }
    }
}
