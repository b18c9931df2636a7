/*
 * The spectators' share per note, and the rating from comments.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Critics
{
    public class SpectatorCritics
    {
        public List<CriticNote> Notes { get; set; } = new List<CriticNote>();
        public CriticsFromComments CriticsFromComments { get; set; }
    }
}
