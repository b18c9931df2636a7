/*
 * Base for factories that build an Actor from an HTML node of a scripted media page.
 */
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Actors
{
    public abstract class ActorFactory : FilmEntityBuilder
    {
        public Actor Actor { get; protected set; }

        protected ActorFactory (HtmlNode node, IScriptedMedia scriptedMedia) : base (node, scriptedMedia)
        {

        }
    }
}
