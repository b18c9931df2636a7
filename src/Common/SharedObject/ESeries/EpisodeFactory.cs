/*
 * Makes new episodes, either empty or with only their link set from the url.
 */
namespace Common.SharedObject.ESeries
{
    public class EpisodeFactory : IEpisodeFactory
    {
        public Episode CreatEpisode()
        {
            return new Episode();
        }

        public Episode CreatEpisode(string url)
        {
            return new Episode { Link = url };
        }
    }
}
