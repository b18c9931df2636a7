/*
 * Turns a feed item for a film still being shown into a ProjectedMovie of type Always. It uses the
 * film page link that the base build has already rewritten.
 */
using System.ServiceModel.Syndication;
using CineBot.Rss.ModelFactory;
using Common.SharedObject;

namespace Evrifen.Rss.Parser
{
    public class MoviesAlwaysProjectedRssFactory : MoviesRssfactory
    {
        public MoviesAlwaysProjectedRssFactory(SyndicationItem syndication) : base(syndication)
        {
        }

        public override void Build()
        {
            base.Build();

            Model = new ProjectedMovie(Link, MovieProjectedType.Always);
        }
    }
}
