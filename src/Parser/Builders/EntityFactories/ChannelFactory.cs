/*
 * Builds a Channel from an HTML node whose span child holds the logo image and, in its title
 * attribute, the channel name.
 */
using Common.SharedObject.ESeries;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories
{
    public class ChannelFactory : EntityBuilder
    {
        private readonly Channel _channel;

        public ChannelFactory(HtmlNode node) 
            : base(node)
        {
            _channel = new Channel();
        }

        public Channel Channel
        {
            get { return _channel; }
        }

        public override void Build()
        {
            var logoNode = Node.Element("span").Element("img");
            
            if (logoNode != null)
                _channel.Logo = logoNode.Attributes["src"].Value;

            // A missing title leaves Name unset, while a logo already read is kept.
            var channelNameNode = Node.Element("span").Attributes["title"];
            if (channelNameNode == null)
                return;

            _channel.Name = channelNameNode.Value;
        }
    }
}
