/*
 * A person who comments films, with the host they wrote on, their comment language and their
 * critics, whose list starts empty rather than null.
 */
using System.Collections.Generic;
using Common.SharedObject.Critics;

namespace Common.SharedObject.PersonBases
{
    /// <summary>
    /// Someone who commented films on a site, with their critics.
    /// </summary>
    public class Commentator : PersonBase
    {
        public string SourceHost { get; set; }
        public CommentLanguage Language { get; set; }
        public List<EntityCritics> Critics { get; set; } = new List<EntityCritics>();

        public Commentator()
        {
        }

        /// <summary>
        /// Inherited link, name and id stay unset here.
        /// </summary>
        public Commentator(string sourceHost, CommentLanguage language)
        {
            SourceHost = sourceHost;
            Language = language;
        }
    }
}
