/*
 * Declares a member-less class that holds no state and defines no behavior.
 */
namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesCriticsBuilder
    {
    }
}
