/*
 * Abstract base for builders that turn one HTML node into an entity. The node is stored at
 * construction, subclasses implement Build, and one static logger is shared by every subclass.
 */
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using NLog;


namespace CineBot.Parser.Builders.EntityFactories
{
    public abstract class EntityBuilder
    {
        #region properties

        protected HtmlNode Node;
        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        #endregion

        #region contructors

        protected EntityBuilder(HtmlNode node)
        {
            Node = node;
        }

        #endregion

        #region methods

        public abstract void Build();
        #endregion

        /// <summary>
        /// Returns false for null or empty strings and for any URL containing "javascript:void".
        /// Any other string is accepted.
        /// </summary>
        protected bool IsValidatedUrl(string url) {
            if (string.IsNullOrEmpty(url)) {
                return false;
            }

            return !url.Contains("javascript:void");
        }
    }
}
