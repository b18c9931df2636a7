/*
 * Base for factories that fill a Producer from an HTML node; the Producer is created empty at
 * construction.
 */
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public abstract class ProducerFactory : EntityFactory
    {
        public Producer Producer { get; protected set; }

        protected ProducerFactory(HtmlNode node)
            : base(node)
        {
            Producer = new Producer();
        }
    }
}
