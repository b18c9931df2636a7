using System.Collections.Generic;
using System.Linq;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A film a user liked: their notes on it, and on the people of its casting.
    /// </summary>
    public class ConversationMovie
    {
        public string Link { get; set; }
        public ConversationCritics LocalCritics { get; set; }
        public List<ConversationRole> Roles { get; set; } = new List<ConversationRole>();

        public string GetLink()
        {
            return Link;
        }

        public bool HasLocalNote()
        {
            return LocalCritics?.Elements != null && LocalCritics.Elements.Any();
        }

        public List<ConversationRole> GetRoles()
        {
            return Roles ?? new List<ConversationRole>();
        }
    }
}
