/*
 * Contract for storing one conversation user, implemented by UserUpdater.
 */
using Common.SharedObject.Conversations;

namespace Common.Updaters.Users
{
    public interface IUserUpdater
    {
        void UpdateUser(UserConversation user);
    }
}
