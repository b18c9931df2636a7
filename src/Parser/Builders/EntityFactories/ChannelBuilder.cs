/*
 * Reads a channel's logo URL and name from the src and alt attributes of the node's first direct
 * img child. If the image or an attribute is missing, the value stays null.
 */
using Common.SharedObject.ESeries;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories
{
    public class ChannelBuilder : EntityBuilder
    {
        public ChannelBuilder(HtmlNode node) : base(node)
        {
            Channel = new Channel();
        }
        public Channel Channel { get; }

        public override void Build()
        {
            Channel.Logo = Node.Element("img")?.Attributes["src"]?.Value;
            Channel.Name = Node.Element("img")?.Attributes["alt"]?.Value;
        }
    }
}
