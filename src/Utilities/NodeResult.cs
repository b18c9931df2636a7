using HtmlAgilityPack;

namespace CineBot.Utilities
{
    /// <summary>
    /// A parsed page node kept by a processor.
    /// </summary>
    public class NodeResult
    {
        public HtmlNode Node { get; set; }
    }
}
