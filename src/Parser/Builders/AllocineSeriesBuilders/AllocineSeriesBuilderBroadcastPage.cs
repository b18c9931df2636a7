/*
 * Reads the channel logos from a series broadcast page and adds each channel to Series.Channels,
 * one entry per channel name.
 */
using Common.SharedObject.ESeries;
using CineBot.Parser.Builders.EntityFactories;
using MoreLinq;
using OpenQA.Selenium;
using System.Linq;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesBuilderBroadcastPage : GenericBuilder
    {
        public Series Series;

        public AllocineSeriesBuilderBroadcastPage (IWebDriver driver, string url, Series series) : base (driver, url)
        {
            this.Series = series;
        }

        public override void Build ()
        {
            this.LoadPage ();

            var channelList = this.PageResult.SelectNodes (
                "//main//div[contains(@class,'seriespage-broadcast')]//div[contains(@class,'channel-list')]//div[contains(@class,'channel-logo-contain')]");

            // Without a channel list the series' channels are left unchanged.
            if (channelList == null)
            {
                return;
            }

            channelList.ForEach (item =>
            {
                var factory = new ChannelBuilder (item);
                factory.Build ();

                // A channel whose Name is already present is not added again.
                if (this.Series.Channels.All (a => a.Name != factory.Channel.Name))
                {
                    this.Series.Channels.Add (factory.Channel);
                }
            });
        }
    }
}
