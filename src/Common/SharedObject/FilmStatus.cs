/*
 * The production states of a film or series; Unknown is the default.
 */
namespace Common.SharedObject
{
    public enum FilmStatus
    {
        Unknown,
        Finished,
        InProduction,
        Waiting,
        ShutDown,
        Cancelled,
        Announce,
        Premiere,
        Scheduled
    }
}
