/*
 * A news item built from a feed entry; IsValidated asks only for a link and a title, so every
 * other field may be empty.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ENews
{
    /// <summary>
    /// A news item, with the people, films and series it names.
    /// </summary>
    public class News : IRssParserModel
    {
        public string Id { get; set; }
        public string Link { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Content { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Defaults to WithoutCategories when never set.
        /// </summary>
        public NewsType Type { get; set; }
        public NewsProviderType Provider { get; set; }
        public List<string> Images { get; set; } = new List<string>();
        public List<PersonBase> Persons { get; set; } = new List<PersonBase>();
        public List<FilmBase> Movies { get; set; } = new List<FilmBase>();
        public List<FilmBase> Series { get; set; } = new List<FilmBase>();

        public News()
        {
        }

        /// <summary>
        /// Images and persons are taken as given, replacing the empty defaults, so a null argument
        /// leaves that list null; movies, series, content, type and provider keep their defaults.
        /// </summary>
        public News(string link, string title, string description, List<string> images, DateTime date, List<PersonBase> persons)
        {
            Link = link;
            Title = title;
            Description = description;
            Images = images;
            Date = date;
            Persons = persons;
        }

        public bool IsValidated()
        {
            return !string.IsNullOrEmpty(Link) && !string.IsNullOrEmpty(Title);
        }
    }
}
