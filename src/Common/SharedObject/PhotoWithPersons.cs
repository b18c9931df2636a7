using System;
using System.Collections.Generic;

namespace Common.SharedObject
{
    /// <summary>
    /// A photo with the links of the people shown on it.
    /// </summary>
    public class PhotoWithPersons : Photo
    {
        public DateTime Date { get; set; }
        public PhotoType Type { get; set; }
        public List<string> Persons { get; set; } = new List<string>();

        public PhotoWithPersons()
        {
        }

        public PhotoWithPersons(Photo photo)
        {
            Link = photo.Link;
            Image = photo.Image;
            Height = photo.Height;
            Width = photo.Width;
        }
    }
}
