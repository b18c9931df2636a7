/*
 * Declares mapping a tag string to a FilmStatus value.
 */
using Common.SharedObject;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IFilmStatusProvider
    {
        FilmStatus GetStatus(string tag);
    }
}
