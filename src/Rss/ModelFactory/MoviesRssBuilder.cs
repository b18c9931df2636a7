/*
 * Shared base for movie feed builders: after the base picks the entry link, Build replaces it with
 * a film page address built from the film id.
 */
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace CineBot.Rss.ModelFactory
{
    public class MoviesRssBuilder : RssModelBuilder
    {
        public MoviesRssBuilder(SyndicationItem syndication) : base(syndication) { }

        public override void Build()
        {
            base.Build();
            // Example: a link ending in fichefilm_gen_cfilm=123.html gives the id 123.
            var id = Regex.Match(Link, @"s*.fichefilm_gen_cfilm=(?<filmid>\s*.+).html").Groups["filmid"].Value;
            Link = string.Format("http://www.allocine.fr/film/fichefilm_gen_cfilm={0}.html", id)
                .Replace("www.allocine.fr/", "www.allocine.fr//");
        }
    }
}
