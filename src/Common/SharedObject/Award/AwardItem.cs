/*
 * A person's nomination or win for one film.
 */
namespace Common.SharedObject.Award
{
    public class AwardItem
    {
        public AwardType Status { get; set; }
        public string Value { get; set; }
        public FilmBase Film { get; set; }
    }
}
