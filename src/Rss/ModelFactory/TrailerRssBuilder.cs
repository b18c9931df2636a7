/*
 * Builds a Trailer model from a trailer entry, taking its photo from the stored film found through
 * a film page address rebuilt from the film id.
 */
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using Common.Datas;
using Common.SharedObject.Cinemas;

namespace CineBot.Rss.ModelFactory
{
    public class TrailerRssBuilder : RssModelBuilder
    {
        public TrailerRssBuilder(SyndicationItem syndication) : base(syndication) { }

        public override void Build()
        {
            base.Build();
            var id = Regex.Match(Link, @"s*.&cfilm=(?<filmid>\s*.+).html").Groups["filmid"].Value;
            var link = string.Format("http://www.allocine.fr/film/fichefilm_gen_cfilm={0}.html", id)
                .Replace("www.allocine.fr/", "www.allocine.fr//");

            var cinema = MongoContext.Instance.CinemaFactory.GetCinemaByUrl(link);

            // No stored film or no photo leaves Model null, so IsValidate fails.
            if (cinema?.Photo == null)
                return;

            Model = new Trailer(Link, Syndication.Title.Text, Syndication.PublishDate.Date, cinema.Photo);
        }
    }
}
