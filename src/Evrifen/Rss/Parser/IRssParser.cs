/*
 * Declares a parameterless RSS parse step that returns nothing.
 */
namespace Evrifen.Rss.Parser
{
    public interface IRssParser
    {
        void Parse();
    }
}
