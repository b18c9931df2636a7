/*
 * Base for director builders tied to a scripted media item; a subclass's Build fills Director.
 */
using CineBot.Parser.Builders.EntityFactories;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Directors
{
    public abstract class DirectorBuilder : FilmEntityBuilder
    {
        /// <summary>
        /// Null until Build finds a director link.
        /// </summary>
        public Director Director { get; protected set; }

        #region CTOR

        protected DirectorBuilder(HtmlNode node, IScriptedMedia scriptedMedia)
            : base(node, scriptedMedia)
        { }

        #endregion CTOR
    }
}
