/*
 * One film of a person's filmography: its year, label kind, value and note.
 */
using Common.SharedObject;

namespace Common.SharedObject.Filmographies
{
    public class FilmographyItemChild
    {
        public int Year { get; set; }
        public FilmBase Film { get; set; }
        public FilmographyChildLabelType LabelType { get; set; }
        public string Value { get; set; }
        public double Note { get; set; }
    }
}
