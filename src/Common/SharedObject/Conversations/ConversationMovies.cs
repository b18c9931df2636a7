/*
 * The list of films in one user's conversation.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Conversations
{
    public class ConversationMovies
    {
        public List<ConversationMovie> Elements { get; set; } = new List<ConversationMovie>();
    }
}
