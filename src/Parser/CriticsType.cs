/*
 * Lists the two kinds of rating a film has: press and spectator.
 */
namespace CineBot.Parser
{
    public enum CriticsType
    {
        Press,
        Spectator
    }
}
