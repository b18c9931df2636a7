/*
 * Contract for finding one stored user conversation by its id.
 */
using Common.SharedObject.Conversations;

namespace Common.Providers.Users
{
    public interface IUserProvider
    {
        UserConversation GetUserByIdentifier(string id);
    }
}
