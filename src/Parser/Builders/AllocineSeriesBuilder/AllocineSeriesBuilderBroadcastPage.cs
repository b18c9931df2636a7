/*
 * Reads the broadcast tabs of an Allocine series page and adds each tab's channel to the Series
 * through a ChannelFactory. A channel is skipped when one with the same Name is already in
 * Series.Channels.
 */
using CineBot.Parser.Constructors;
using Common.SharedObject.ESeries;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using System.Linq;
using Series = Common.SharedObject.ESeries.Series;

namespace CineBot.Parser.Builders.AllocineSeriesBuilder
{
    public class AllocineSeriesBuilderBroadcastPage : GenericBuilder
    {
        public Series Series;
        public AllocineSeriesBuilderBroadcastPage(IWebDriver driver, string url, Series series) : base(driver, url)
        {
            Series = series;
        }

        public override void Build()
        {
            LoadPage();
            var channels = PageResult.SelectNodes("//div[@id='col_main']//ul[contains(@class, 'button_tabs')]//li");
            // No tabs found leaves Series.Channels unchanged.
            if (channels == null) return;
            channels.ForEach(item =>
            {
                var factory = new ChannelFactory(item);
                factory.Build();
                // Checked per tab, so two tabs naming one channel add it only once.
                if (Series.Channels.All(a => a.Name != factory.Channel.Name))
                    Series.Channels.Add(factory.Channel);
            });
        }
    }
}
