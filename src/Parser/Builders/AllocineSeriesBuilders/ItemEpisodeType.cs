/*
 * Enumerates the two episode item kinds: Info and Participants.
 */
namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public enum ItemEpisodeType
    {
        Info,
        Participants
    }
}
