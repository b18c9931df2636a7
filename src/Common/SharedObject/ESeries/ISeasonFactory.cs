/*
 * Contract for making a season from its url.
 */
namespace Common.SharedObject.ESeries
{
    public interface ISeasonFactory
    {
        Season Create(string url);
    }
}
