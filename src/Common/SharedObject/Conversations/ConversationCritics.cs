/*
 * The notes a user gave one film, per criterion.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Conversations
{
    public class ConversationCritics
    {
        public List<ConversationCritic> Elements { get; set; } = new List<ConversationCritic>();
    }
}
