/*
 * Stores categories so that each takes the id of the stored category sharing its link, letting the
 * base replace overwrite that entry instead of adding a second one.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Category;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    public class CategoryResumCollectionFactory : CollectionFactory<CategoryResum>
    {
        public CategoryResumCollectionFactory(DocumentCollection<CategoryResum> collection) : base(collection)
        {
        }

        /// <summary>
        /// Stores each category in place of the stored one with its link.
        /// </summary>
        public new void Update(IEnumerable<CategoryResum> categories)
        {
            var stored = GetItems();
            var list = categories.ToList();
            // Equality is by link only, so a category whose link is not stored keeps its own id.
            list.ForEach(a => a.Id = stored.FirstOrDefault(b => b.Equals(a))?.Id ?? a.Id);
            base.Update(list);
        }
    }
}
