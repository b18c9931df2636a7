using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;

namespace Common.Core.Persons.Builders
{
    /// <summary>
    /// Adds a film or series to a stored person's filmography, under the part they had in it, and
    /// stores the person.
    /// </summary>
    public class FilmographyAdder : IFilmographyAdder
    {
        public void AddSkillFromMovie(Person person, Cinema film, FilmographyType type, string value)
        {
            AddSkill(person, new FilmBase { Id = film.Id, Link = film.Link, Name = film.Name }, film.ReleaseDate.Year, type, value);
        }

        public void AddSkillFromSeries(Person person, Series series, FilmographyType type, string value)
        {
            AddSkill(person, new FilmBase { Id = series.Id, Link = series.Link, Name = series.Name }, series.ProductionYear, type, value);
        }

        /// <summary>
        /// The season's year, or the series' while the season has no date yet (the casting is read
        /// before the season's date is set).
        /// </summary>
        public void AddSkilllFromSeason(Person person, Series series, Season season, FilmographyType type, string value)
        {
            AddSkill(person, new FilmBase { Id = series.Id, Link = series.Link, Name = series.Name }, season.ProductionDate == default ? series.ProductionYear : season.ProductionDate.Year, type, value);
        }

        private static void AddSkill(Person person, FilmBase film, int year, FilmographyType type, string value)
        {
            if (person.Filmography == null)
                person.Filmography = new List<FilmographyItem>();

            var item = person.Filmography.FirstOrDefault(a => a.Type == type);
            if (item == null)
                person.Filmography.Add(item = new FilmographyItem { Type = type });

            if (item.Children.Any(a => a.Film?.Link == film.Link))
                return;

            item.Children.Add(new FilmographyItemChild
            {
                Film = film,
                Year = year,
                LabelType = type == FilmographyType.Actor ? FilmographyChildLabelType.Role : FilmographyChildLabelType.Function,
                Value = value
            });
            person.FilmographyCount = person.GetFilmsCount();
            MongoContext.Instance.PersonFactory.Update(person);
        }
    }
}
