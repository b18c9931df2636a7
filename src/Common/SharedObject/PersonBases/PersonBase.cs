namespace Common.SharedObject.PersonBases
{
    /// <summary>
    /// A person as a film, series or news item names them: link to the person page, and the id of
    /// the stored person once known.
    /// </summary>
    public class PersonBase
    {
        public string Id { get; set; }
        public string Link { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Photo { get; set; }

        public PersonBase()
        {
        }

        public PersonBase(PersonBase person)
        {
            Id = person.Id;
            Link = person.Link;
            FullName = person.FullName;
            FirstName = person.FirstName;
            LastName = person.LastName;
            Photo = person.Photo;
        }

        public string GetLink()
        {
            return Link;
        }

        public string GetName()
        {
            return FullName;
        }

        /// <summary>
        /// Complete once it has a link and a name.
        /// </summary>
        public bool IsComplete()
        {
            return !string.IsNullOrEmpty(Link) && !string.IsNullOrEmpty(FullName);
        }
    }
}
