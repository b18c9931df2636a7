namespace Common.SharedObject.Critics
{
    /// <summary>
    /// A film's rating worked out from its commentators' opinions.
    /// </summary>
    public class CriticsFromComments
    {
        public int ExcellentCount { get; set; }
        public int JustGoodCount { get; set; }
        public int BadCount { get; set; }
        public int CommentsCount { get; set; }
        public double Note { get; set; }

        /// <summary>
        /// Ready once at least one comment gave an opinion.
        /// </summary>
        public bool IsReady()
        {
            return ExcellentCount + JustGoodCount + BadCount > 0;
        }
    }
}
