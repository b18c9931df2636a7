/*
 * One note and comment a user gave on one criterion.
 */
namespace Common.SharedObject.Conversations
{
    public class ConversationCritic
    {
        public string Type { get; set; }
        public double Degree { get; set; }
        public string Comment { get; set; }
    }
}
