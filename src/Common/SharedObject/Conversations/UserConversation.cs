namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A user of the site, with the films they liked and noted.
    /// </summary>
    public class UserConversation
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public ConversationMovies Movies { get; set; }
    }
}
