/*
 * Declares a single parameterless Fix operation that returns no result.
 */
namespace CineBot.Fixers
{
    public interface IFixer
    {
        void Fix();
    }
}
