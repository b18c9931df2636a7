/*
 * Finds the stored user conversation whose id equals the given one, returning the first match or
 * null.
 */
using System.Linq;
using Common.Datas;
using Common.SharedObject.Conversations;

namespace Common.Providers.Users
{
    public class UserProvider : IUserProvider
    {
        public UserConversation GetUserByIdentifier(string id)
        {
            return MongoContext.Instance.UserConversationFactory.GetItems().FirstOrDefault(a => a.Id == id);
        }
    }
}
