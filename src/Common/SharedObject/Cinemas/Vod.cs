/*
 * A provider and link for watching a film.
 */
namespace Common.SharedObject.Cinemas
{
    public class Vod
    {
        public string Provider { get; set; }
        public string Link { get; set; }
    }
}
