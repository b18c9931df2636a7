/*
 * Stored commentators, looked up by link and stored so that adding an already known commentator
 * replaces it instead of duplicating it.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.PersonBases;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    public class CommentatorCollectionFactory : CollectionFactory<Commentator>
    {
        public CommentatorCollectionFactory(DocumentCollection<Commentator> collection) : base(collection)
        {
        }

        public Commentator GetCommentatorByLink(string link)
        {
            return Collection.Find(a => a.Link == link).FirstOrDefault();
        }

        /// <summary>
        /// Stores each commentator: the one stored with its link is replaced, the others added.
        /// </summary>
        public new void Add(IEnumerable<Commentator> commentators)
        {
            var stored = GetItems();
            var list = commentators.ToList();
            // A commentator without an id takes the id of the stored one with the same link, or
            // stays without one, so Update replaces the known commentators and adds the new ones.
            // A commentator that already has an id keeps it.
            list.Where(a => string.IsNullOrEmpty(a.Id)).ToList().ForEach(a => a.Id = stored.FirstOrDefault(b => b.Link == a.Link)?.Id);
            Update(list);
        }
    }
}
