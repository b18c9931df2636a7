/*
 * Base for entity builders that need both an HTML node and the IScriptedMedia the built entity
 * belongs to.
 */
using Common.SharedObject.ESeries;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories
{
    public abstract class FilmEntityFactory : EntityBuilder
    {
        protected readonly IScriptedMedia ScriptedMedia;

        protected FilmEntityFactory(HtmlNode node, IScriptedMedia scriptedMedia) : base(node)
        {
            ScriptedMedia = scriptedMedia;
        }
    }
}
