/*
 * Provides the base for HTML parsers that build one entity from a given node. It holds that node
 * and a shared static logger, and checks link values.
 */
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using NLog;

namespace CineBot.Parser.Builders.EntityFactories
{
    public abstract class EntityFactory
    {
        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        protected HtmlNode Node;

        public abstract void Build();

        protected EntityFactory(HtmlNode node)
        {
            Node = node;
        }

        /// <summary>
        /// Returns false for null or empty values and for javascript:void pseudo-links; any other
        /// string passes.
        /// </summary>
        protected bool IsValidatedUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            return !url.Contains("javascript:void");
        }
    }
}
