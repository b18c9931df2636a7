/*
 * Call Find after construction. Until then Persons is empty, and Find replaces it with light
 * PersonBase copies of the matches and returns the same finder for chaining.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Common.SharedObject.PersonBases;

namespace Common.Datas.CollectionFactories.Persons
{
    /// <summary>
    /// Finds the stored people whose full name stands in a text.
    /// </summary>
    public class PersonFinderFromText
    {
        private readonly string _text;

        public List<PersonBase> Persons { get; private set; } = new List<PersonBase>();

        public PersonFinderFromText(string text)
        {
            // A null text becomes empty, so Find matches nobody instead of throwing.
            _text = text ?? string.Empty;
        }

        public PersonFinderFromText Find()
        {
            // The name is escaped, so its characters match literally, and \b at each end requires
            // a word boundary, so "Lee" matches "with lee," but not inside "Leeds"; case is
            // ignored.
            Persons = MongoContext.Instance.PersonFactory.GetItems()
                .Where(a => !string.IsNullOrEmpty(a.FullName) && Regex.IsMatch(_text, @"\b" + Regex.Escape(a.FullName) + @"\b", RegexOptions.IgnoreCase))
                .Select(a => new PersonBase { Id = a.Id, Link = a.Link, FullName = a.FullName, Photo = a.Photo })
                .ToList();
            return this;
        }
    }
}
