/*
 * A category known by link and name, with a date.
 */
using System;

namespace Common.SharedObject
{
    public class CategoryBase
    {
        public string Link { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
    }
}
