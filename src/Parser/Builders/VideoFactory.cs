/*
 * Base for factories that fill a Video from an HTML node; the Video is created empty at
 * construction.
 */
using Common.SharedObject;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public abstract class VideoFactory : EntityFactory
    {
        public Video Video { get; protected set; }

        public VideoFactory(HtmlNode node)
            : base(node)
        {
            Video = new Video();
        }
    }
}
