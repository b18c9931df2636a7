/*
 * One kind of part a person had, with each film they had it in.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Filmographies
{
    public class FilmographyItem
    {
        public FilmographyType Type { get; set; }
        public List<FilmographyItemChild> Children { get; set; } = new List<FilmographyItemChild>();
    }
}
