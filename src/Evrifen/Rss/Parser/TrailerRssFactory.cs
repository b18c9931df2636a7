/*
 * Turns a trailer feed item into a Trailer model only when the trailer's film is already stored
 * with a photo.
 */
using System;
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using CineBot.Rss.ModelFactory;
using Common.Datas;
using Common.SharedObject;

namespace Evrifen.Rss.Parser
{
    public class TrailerRssFactory : RssModelFactory
    {
        public TrailerRssFactory(SyndicationItem syndication) : base(syndication)
        {
        }

        public override void Build()
        {
            base.Build();

            // Takes the text between "&cfilm=" and ".html" as the film id, then rebuilds the film
            // page address in the same form MoviesRssfactory writes.
            var filmId = Regex.Match(Link, @"s*.&cfilm=(?<filmid>\s*.+).html").Groups["filmid"].Value;
            var path = string.Format("http://www.allocine.fr/film/fichefilm_gen_cfilm={0}.html", filmId).Replace("www.allocine.fr/", "www.allocine.fr//");

            var film = MongoContext.Instance.CinemaFactory.GetCinemaByUrl(path);

            // An unknown film or a film without a photo leaves Model null, so IsValidate returns
            // false for this item.
            if (film?.Photo == null)
            {
                return;
            }

            Model = new Trailer(Link, Syndication.Title.Text, Syndication.PublishDate.Date , film.Photo);
        }
    }
}
