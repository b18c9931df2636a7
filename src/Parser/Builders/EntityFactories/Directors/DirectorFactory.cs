/*
 * Base for factories that produce a Director from an HTML node for a scripted media; subclasses
 * set Director.
 */
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Directors
{
    public abstract class DirectorFactory : FilmEntityFactory
    {
        public Director Director { get; protected set; }


        protected DirectorFactory(HtmlNode node, IScriptedMedia scriptedMedia) : base(node, scriptedMedia)
        {
        }
    }
}
