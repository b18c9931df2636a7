/*
 * Declares two Complete overloads that return a bool: one for a film, and one for a person and a
 * film.
 */
using Common.SharedObject;
using Common.SharedObject.Persons;

namespace CineBot.Parser.Builders
{
    public interface IPersonIdCastingCompletor
    {
        bool Complete(Film film);
        bool Complete(Person person, Film film);
    }
}
