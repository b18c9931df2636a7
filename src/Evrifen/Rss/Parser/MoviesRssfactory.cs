/*
 * Serves as the common step for the two movie factories. After the base build picks the item link,
 * it keeps only the film id and rewrites Link to the film page address.
 */
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using CineBot.Rss.ModelFactory;

namespace Evrifen.Rss.Parser
{
    public class MoviesRssfactory : RssModelFactory
    {
        public MoviesRssfactory(SyndicationItem syndication) : base(syndication)
        {
        }

        public override void Build()
        {
            base.Build();
            
            // Captures everything between "fichefilm_gen_cfilm=" and ".html", so
            // "fichefilm_gen_cfilm=1234.html" yields 1234; with no match the id is empty, and a
            // null Link left by the base makes Regex.Match throw.
            var filmId = Regex.Match(Link, @"s*.fichefilm_gen_cfilm=(?<filmid>\s*.+).html").Groups["filmid"].Value;

            // This is the same doubled-slash form that TrailerRssFactory builds as its
            // GetCinemaByUrl key.
            Link = string.Format("http://www.allocine.fr/film/fichefilm_gen_cfilm={0}.html", filmId).Replace("www.allocine.fr/", "www.allocine.fr//");
        }
    }
}
