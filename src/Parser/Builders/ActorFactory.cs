/*
 * Base for factories that fill an Actor from an HTML node; the Actor is created empty at
 * construction.
 */
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public abstract class ActorFactory : EntityFactory
    {
        public Actor Actor { get; protected set; }

        protected ActorFactory(HtmlNode node) : base(node)
        {
            Actor = new Actor();
        }
    }
}
