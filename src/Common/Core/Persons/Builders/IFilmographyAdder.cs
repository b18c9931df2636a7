/*
 * Contract for adding a film, a series or a season of a series to a person's filmography under a
 * part type and label value; the implementation stores the person only when an entry is added.
 */
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;

namespace Common.Core.Persons.Builders
{
    public interface IFilmographyAdder
    {
        void AddSkillFromMovie(Person person, Cinema film, FilmographyType type, string value);
        void AddSkillFromSeries(Person person, Series series, FilmographyType type, string value);
        void AddSkilllFromSeason(Person person, Series series, Season season, FilmographyType type, string value);
    }
}
