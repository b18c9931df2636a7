/*
 * Holds the Producer that subclasses fill from an HTML node.
 */
using CineBot.Parser.Builders.EntityFactories;
using Common.SharedObject;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Producers
{
    public abstract class ProducerFactory : EntityBuilder
    {
        public Producer Producer { get; protected set; }

        #region CTOR

        protected ProducerFactory(HtmlNode node)
            : base(node)
        {
            // Created up front so subclasses fill it directly. An early return in Build still
            // leaves a non-null, partly filled Producer.
            Producer = new Producer();
        }

        #endregion CTOR
    }
}
