/*
 * Builds a projected-movie model for entries of films showing this week, wrapping the film link
 * rebuilt by the parent builder with the thisWeek type.
 */
using System.ServiceModel.Syndication;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace CineBot.Rss.ModelFactory
{
    public class MoviesThisWeekRssBuilder : MoviesRssBuilder
    {
        public MoviesThisWeekRssBuilder(SyndicationItem syndication) : base(syndication) { }

        public override void Build()
        {
            base.Build();
            Model = new ProjectedMovie(Link, MovieProjectedType.thisWeek);
        }
    }
}
