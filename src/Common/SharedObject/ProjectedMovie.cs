namespace Common.SharedObject
{
    /// <summary>
    /// A film of a showing list, known by its page link.
    /// </summary>
    public class ProjectedMovie : IRssParserModel
    {
        public string Id { get; set; }
        public string Link { get; set; }
        public MovieProjectedType Type { get; set; }

        public ProjectedMovie()
        {
        }

        public ProjectedMovie(string link, MovieProjectedType type)
        {
            Link = link;
            Type = type;
        }

        public bool IsValidated()
        {
            return !string.IsNullOrEmpty(Link);
        }
    }
}
