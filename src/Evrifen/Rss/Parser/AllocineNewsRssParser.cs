/*
 * Points the shared Allocine parser at the news feed and runs it under the news type, the key
 * RssFactoryFabric maps to NewsRssFactory.
 */
using System.ServiceModel.Syndication;
using CineBot.Rss.Parser;

namespace Evrifen.Rss.Parser
{
    public class AllocineNewsRssParser : AllocineRssParser
    {
        protected override string Url
        {
            get { return "http://rss.allocine.fr/ac/actualites/"; } 
        }

        public override void Parse()
        {
            Parse(RssParserType.news);
        }
    }
}
