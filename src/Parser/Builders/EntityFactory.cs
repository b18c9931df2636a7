/*
 * Base of the entity factories: it holds the source node and a shared logger, and requires Build
 * to fill the entity.
 */
using HtmlAgilityPack;
using NLog;

namespace CineBot.Parser.Builders
{
    public abstract class EntityFactory
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        protected HtmlNode Node;

        protected EntityFactory(HtmlNode node)
        {
            Node = node;
        }

        public abstract void Build();

        /// <summary>
        /// Rejects null or empty URLs and any URL containing 'javascript:void'.
        /// </summary>
        protected bool IsValidatedUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;

            if (url.Contains("javascript:void")) return false;

            return true;
        }
    }
}
