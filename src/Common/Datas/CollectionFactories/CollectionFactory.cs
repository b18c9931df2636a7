using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    /// <summary>
    /// One stored collection: reads give copies, and a change is stored by Add or Update.
    /// </summary>
    public class CollectionFactory<T> where T : class
    {
        protected readonly DocumentCollection<T> Collection;

        public CollectionFactory(DocumentCollection<T> collection)
        {
            Collection = collection;
        }

        public IQueryable<T> GetCollectionQuery()
        {
            return Collection.Find().AsQueryable();
        }

        public List<T> GetItems()
        {
            return Collection.Find();
        }

        public void Add(T item)
        {
            Collection.Insert(new[] { item });
        }

        public void Add(IEnumerable<T> items)
        {
            Collection.Insert(items);
        }

        /// <summary>
        /// Replaces the stored item with the same id, or adds it when it has none.
        /// </summary>
        public void Update(T item)
        {
            Collection.Replace(new[] { item });
        }

        public void Update(IEnumerable<T> items)
        {
            Collection.Replace(items);
        }

        /// <summary>
        /// Adds the items whose link is not stored yet.
        /// </summary>
        protected void AddUnstored(IEnumerable<T> items, Func<T, string> link)
        {
            var links = new HashSet<string>(GetItems().Select(link));
            Add(items.Where(a => a != null && !links.Contains(link(a))).ToList());
        }

        public int Delete(Func<T, bool> filter)
        {
            return Collection.Delete(filter);
        }
    }
}
