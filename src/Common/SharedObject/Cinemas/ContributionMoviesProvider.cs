using System.Collections.Generic;

namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// The tags a film provider gave a film, known by its name and year.
    /// </summary>
    public class ContributionMoviesProvider
    {
        public string Id { get; set; }
        public string Provider { get; set; }
        public string Name { get; set; }
        public string Year { get; set; }
        public List<string> Tags { get; set; } = new List<string>();
    }
}
