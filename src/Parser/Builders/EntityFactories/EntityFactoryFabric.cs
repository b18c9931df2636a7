/*
 * Maps builder types to constructor delegates, so callers can create a builder from its type, an
 * HTML node and the owning media. Callers cast the EntityBuilder they get back to the concrete
 * builder they asked for.
 */
using System;
using System.Collections.Generic;
using CineBot.Parser.Builders.EntityFactories.Actors;
using CineBot.Parser.Builders.EntityFactories.Directors;
using CineBot.Parser.Builders.EntityFactories.Photos;
using CineBot.Parser.Builders.EntityFactories.Producers;
using CineBot.Parser.Builders.EntityFactories.Videos;
using Common.SharedObject.ESeries;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories
{
    /// <summary>
    /// Subclasses Dictionary, so lookups follow the normal dictionary rules and entries can be
    /// added after construction.
    /// </summary>
    public class EntityFactoryFabric : Dictionary<Type, Func<HtmlNode, IScriptedMedia, EntityBuilder>>
    {
        /// <summary>
        /// Shared instance used by page builders such as the person video page. The public
        /// constructor can still create separate, independent registries.
        /// </summary>
        public static EntityFactoryFabric Instance { get; } = new EntityFactoryFabric();

        public EntityFactoryFabric()
        {
            Add(typeof(SeriesActorFactory), (node, film) => new SeriesActorFactory(node, film));
            Add(typeof(CinemaActorFactory), (node, film) => new CinemaActorFactory(node, film));
            Add(typeof(SeriesDirectorBuilder), (node, film) => new SeriesDirectorBuilder(node, film));
            Add(typeof(CinemaDirectorFactory), (node, film) => new CinemaDirectorFactory(node, film));
            // Photo, producer and video builders are created from the node alone, and the media
            // argument is ignored for them.
            Add(typeof(SeriesPhotoFactory),  (node, film) => new SeriesPhotoFactory(node));
            Add(typeof(CinemaPhotoBuilder), (node, film) => new CinemaPhotoBuilder(node));
            Add(typeof(CinemaProducerFactory), (node, film) => new CinemaProducerFactory(node));
            Add(typeof(SeriesProducerFactory), (node, film) => new SeriesProducerFactory(node));
            Add(typeof(CinemaVideoFactory), (node, film) => new CinemaVideoFactory(node));
            Add(typeof(SeriesVideoBuilder), (node, film) => new SeriesVideoBuilder(node));
            Add(typeof(PersonVideoFactory), (node, film) => new PersonVideoFactory(node));
        }
        /// <summary>
        /// An unregistered type makes the indexer throw KeyNotFoundException. A registered type
        /// always yields a new builder.
        /// </summary>
        public EntityBuilder Get(Type type, HtmlNode node, IScriptedMedia scriptedMedia)
        {
            return this[type](node, scriptedMedia);
        }
    }
}
