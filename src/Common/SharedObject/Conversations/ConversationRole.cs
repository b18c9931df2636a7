/*
 * The note and comment a user gave one person of a film.
 */
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    public class ConversationRole
    {
        public PersonBase Person { get; set; }
        public double Degree { get; set; }
        public string Comment { get; set; }
    }
}
