/*
 * Where a news item came from; it holds a single value.
 */
namespace Common.SharedObject.ENews
{
    public enum NewsProviderType
    {
        AlloCine
    }
}
