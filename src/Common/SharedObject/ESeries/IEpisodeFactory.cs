/*
 * Contract for making an episode, empty or from its url.
 */
namespace Common.SharedObject.ESeries
{
    public interface IEpisodeFactory
    {
        Episode CreatEpisode();

        Episode CreatEpisode(string url);
    }
}
