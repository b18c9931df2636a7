/*
 * Lists the two critic kinds, press and spectator, and declares a parameterless Build.
 */
namespace CineBot.Parser.Builders.AllocineCriticsBuilders
{
    public enum CriticsType
    {
        Press,
        Spectator
    }

    public interface IAllocineDeepMoviesCriticsBuilder
    {
        void Build();
    }
}
