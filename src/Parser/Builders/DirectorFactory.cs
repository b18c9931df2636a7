/*
 * Base for factories that fill a Director from an HTML node; the Director is created empty at
 * construction.
 */
using CineBot.Parser.Builders;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public abstract class DirectorFactory : EntityFactory
    {
        public Director Director { get; protected set; }

        protected DirectorFactory(HtmlNode node)
            : base(node)
        {
            Director = new Director();
        }
    }
}
