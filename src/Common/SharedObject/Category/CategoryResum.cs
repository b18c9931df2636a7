using System;

namespace Common.SharedObject.Category
{
    /// <summary>
    /// A category of a listing and how many items it holds; two are equal when they share a link.
    /// </summary>
    public class CategoryResum
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Link { get; set; }
        public long ElementsNumber { get; set; }
        public DateTime Date { get; set; }

        public override bool Equals(object obj)
        {
            return obj is CategoryResum other && other.Link == Link;
        }

        public override int GetHashCode()
        {
            return Link?.GetHashCode() ?? 0;
        }
    }
}
