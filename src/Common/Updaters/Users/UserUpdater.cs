/*
 * Hands the conversation user unchanged to the shared MongoContext's user conversation factory to
 * be stored, with no check of its own.
 */
using Common.Datas;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Users
{
    public class UserUpdater : IUserUpdater
    {
        public void UpdateUser(UserConversation user)
        {
            MongoContext.Instance.UserConversationFactory.Update(user);
        }
    }
}
