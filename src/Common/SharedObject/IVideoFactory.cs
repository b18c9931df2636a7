/*
 * Contract for making a new video.
 */
namespace Common.SharedObject
{
    public interface IVideoFactory
    {
        Video CreateVideo();
    }
}
