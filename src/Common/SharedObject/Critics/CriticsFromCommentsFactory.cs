/*
 * Rates one film from its commentators' opinions. Build it with the commentators and the film
 * link, then call SetUpCritics; CriticsFromComments stays null until then, and each later call
 * replaces it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Critics
{
    /// <summary>
    /// Counts the opinions the commentators gave one film, and rates it from them: excellent counts
    /// 5, just good 3 and bad 1, out of 5.
    /// </summary>
    public class CriticsFromCommentsFactory
    {
        private readonly IEnumerable<Commentator> _commentators;
        private readonly string _movieLink;

        public CriticsFromComments CriticsFromComments { get; private set; }

        public CriticsFromCommentsFactory(IEnumerable<Commentator> commentators, string movieLink)
        {
            _commentators = commentators;
            _movieLink = movieLink;
        }

        public void SetUpCritics()
        {
            // Commentators with no critics list count as having none; a critic belongs to the film
            // only when its link matches exactly.
            var critics = _commentators.SelectMany(a => a.Critics ?? new List<EntityCritics>()).Where(a => a.MovieLink == _movieLink).ToList();
            var result = new CriticsFromComments
            {
                CommentsCount = critics.Count,
                ExcellentCount = critics.Count(a => a.Opinion == MovieOpinionEnum.Excellent),
                JustGoodCount = critics.Count(a => a.Opinion == MovieOpinionEnum.JustGood),
                BadCount = critics.Count(a => a.Opinion == MovieOpinionEnum.Bad)
            };

            // Opinions of None are in CommentsCount but not in this sum; e.g. 2 excellent, 1 just
            // good and 1 bad give 14/4 = 3.5, and with no opinion Note stays 0.
            var opinions = result.ExcellentCount + result.JustGoodCount + result.BadCount;
            if (opinions > 0)
                result.Note = Math.Round((5.0 * result.ExcellentCount + 3.0 * result.JustGoodCount + result.BadCount) / opinions, 1);

            CriticsFromComments = result;
        }
    }
}
