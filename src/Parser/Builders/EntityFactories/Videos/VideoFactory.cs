/*
 * Base for video builders. It creates the Video to fill, stamped with the local time at which the
 * factory is constructed.
 */
using System;
using Common.SharedObject;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Videos
{
    public abstract class VideoFactory : EntityBuilder
    {
        public Video Video { get; protected set; }

        protected VideoFactory(HtmlNode node) : base(node)
        {
            Video = new Video
                {
                    CreateDate = DateTime.Now
                };
        }
    }
}
