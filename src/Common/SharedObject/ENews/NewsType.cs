/*
 * The category of a news item; WithoutCategories is the default.
 */
namespace Common.SharedObject.ENews
{
    public enum NewsType
    {
        WithoutCategories,
        BoxOffice,
        Insolite,
        Shootings,
        Stars,
        Tv
    }
}
