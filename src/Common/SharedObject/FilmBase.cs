/*
 * A film's id, link and name, as other items refer to it.
 */
namespace Common.SharedObject
{
    public class FilmBase
    {
        public string Id { get; set; }
        public string Link { get; set; }
        public string Name { get; set; }
    }
}
