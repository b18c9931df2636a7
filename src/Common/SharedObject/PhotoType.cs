/*
 * The two kinds of photo a page can give: poster or backdrop.
 */
namespace Common.SharedObject
{
    public enum PhotoType
    {
        Poster,
        Backdrop
    }
}
