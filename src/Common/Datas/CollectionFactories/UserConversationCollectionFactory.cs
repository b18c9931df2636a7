/*
 * Stored user conversations with paging in stored order: GetUsers(20, 10) skips the first twenty
 * and returns at most ten.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    public class UserConversationCollectionFactory : CollectionFactory<UserConversation>
    {
        public UserConversationCollectionFactory(DocumentCollection<UserConversation> collection) : base(collection)
        {
        }

        public List<UserConversation> GetUsers(int start, int count)
        {
            return GetItems().Skip(start).Take(count).ToList();
        }
    }
}
