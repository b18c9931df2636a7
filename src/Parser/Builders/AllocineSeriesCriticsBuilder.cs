/*
 * Empty class with only a parameterless constructor and no behavior.
 */
namespace CineBot.Parser.Builders
{
    public class AllocineSeriesCriticsBuilder
    {
        public AllocineSeriesCriticsBuilder()
        {
        }
    }
}
