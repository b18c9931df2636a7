/*
 * Fills a new Channel from a node whose first span holds an optional logo img and the channel name
 * in its title attribute. A missing title leaves Name unset, but Logo may already be set.
 */
using Common.SharedObject.ESeries;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class ChannelFactory:EntityFactory
    {

        private readonly Channel _channel;
 
        public Channel Channel
        {
            get { return _channel; }
        }
        public ChannelFactory(HtmlNode node) : base(node)
        {
            _channel = new Channel();
        }
        public override void Build()
        {
            var imgNode = Node.Element("span").Element("img");
            if (imgNode != null)
                _channel.Logo = imgNode.Attributes["src"].Value;
            var channelName = Node.Element("span").Attributes["title"];
            if (channelName == null) return;
            _channel.Name = channelName.Value;
        }
    }
}
