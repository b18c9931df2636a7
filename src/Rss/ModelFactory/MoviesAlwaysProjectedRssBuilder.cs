/*
 * Builds a projected-movie model for entries of films still showing, wrapping the film link
 * rebuilt by the parent builder with the always type.
 */
using System.ServiceModel.Syndication;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace CineBot.Rss.ModelFactory
{
    public class MoviesAlwaysProjectedRssBuilder : MoviesRssBuilder
    {
        public MoviesAlwaysProjectedRssBuilder(SyndicationItem syndication) : base(syndication) { }

        public override void Build()
        {
            base.Build();
            Model = new ProjectedMovie(Link, MovieProjectedType.always);
        }
    }
}
