/*
 * Base for video builders; it creates the Video that subclasses fill.
 */
using CineBot.Parser.Builders.EntityFactories;
using Common.SharedObject;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Videos
{
    public abstract class VideoBuilder : EntityBuilder
    {
        public Video Video { get; protected set; }

        #region CTOR

        protected VideoBuilder(HtmlNode node)
            : base(node)
        {
            // CreateDate is the local time when the builder is constructed, not when Build runs.
            Video = new Video { CreateDate = System.DateTime.Now };
        }

        #endregion CTOR
    }
}
