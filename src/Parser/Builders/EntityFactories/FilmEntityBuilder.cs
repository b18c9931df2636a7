/*
 * Abstract node builder that also holds the film or series the built entity belongs to, for
 * subclasses to read.
 */
using Common.SharedObject.ESeries;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories
{
    public abstract class FilmEntityBuilder : EntityBuilder
    {
        protected readonly IScriptedMedia ScriptedMedia;

        protected FilmEntityBuilder(HtmlNode node, IScriptedMedia scriptedMedia) : base(node)
        {
            ScriptedMedia = scriptedMedia;
        }
    }
}
