/*
 * Makes a season with only its link set.
 */
namespace Common.SharedObject.ESeries
{
    public class SeasonFactory : ISeasonFactory
    {
        public Season Create(string url)
        {
            return new Season { Link = url };
        }
    }
}
