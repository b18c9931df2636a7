/*
 * Video kinds; None is 0, so it is the type a new Video starts with.
 */
namespace Common.SharedObject
{
    public enum VideoType
    {
        None,
        Trailer,
        Extract,
        Extrait,
        Video,
        Sequence,
        Other
    }
}
