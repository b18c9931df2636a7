/*
 * Maps each registered factory type to a constructor taking only a node, so a factory can be
 * created from its type and a node through the shared Instance.
 */
using System;
using System.Collections.Generic;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class EntityFactoryFabric : Dictionary<Type, Func<HtmlNode, EntityFactory>>
    {
        private static readonly EntityFactoryFabric instance = new EntityFactoryFabric();

        public static EntityFactoryFabric Instance
        {
            get { return instance; }
        }

        public EntityFactoryFabric()
        {
            // Only factories with a node-only constructor are registered here; adding the same
            // type twice throws when the singleton is created.
            Add(typeof(SeriesActorFactory), (node) => new SeriesActorFactory(node));
            Add(typeof(CinemaActorFactory), (node) => new CinemaActorFactory(node));
            Add(typeof(SeriesDirectorFactory), (node) => new SeriesDirectorFactory(node));
            Add(typeof(CinemaDirectorFactory), (node) => new CinemaDirectorFactory(node));
            Add(typeof(SeriesPhotoFactory), (node) => new SeriesPhotoFactory(node));
            Add(typeof(CinemaPhotoFactory), (node) => new CinemaPhotoFactory(node));
            Add(typeof(CinemaProducerFactory), (node) => new CinemaProducerFactory(node));
            Add(typeof(SeriesProducerFactory), (node) => new SeriesProducerFactory(node));
            Add(typeof(CinemaVideoFactory), (node) => new CinemaVideoFactory(node));
            Add(typeof(SeriesVideoFactory), (node) => new SeriesVideoFactory(node));
            Add(typeof(PersonVideoFactory), (node) => new PersonVideoFactory(node));
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unregistered type, such as
        /// PersonPhotoFactory or NewsFactory.
        /// </summary>
        public EntityFactory Get(Type type, HtmlNode node)
        {
            return this[type](node);
        }
    }
}
