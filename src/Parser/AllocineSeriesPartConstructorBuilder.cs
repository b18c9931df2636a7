namespace CineBot.Parser
{
    using Common.SharedObject;
    using Common.SharedObject.ESeries;

    using CineBot.Parser.Builders;

    using HtmlAgilityPack;

    using OpenQA.Selenium;

    /// <summary>
    /// Loads a series' main page, reads tab links by position from tabs_main, and runs one
    /// sub-builder per tab on the same Series with the same Driver. The order is home, seasons (tab
    /// 2), casting (tab 3), an empty critics step, photos (tab 6) and broadcast (tab 4). LoadPage
    /// must run before any tab is read, because GetCurrentUrl queries this builder's PageResult.
    /// </summary>
    public class AllocineSeriesPartConstructorBuilder : GenericBuilder
    {
        protected Series _series;

        public AllocineSeriesPartConstructorBuilder(IWebDriver driver, string url, Series series)
            : base(driver, url)
        {
            _series = series;
        }

        public override void Build()
        {
            LoadPage();

            this.BuildHomePage();
            this.BuildEpisodesPage();
            this.BuildCastingPage();
            this.BuildCriticsPage();
            this.BuildPhotosPage();
            this.BuildBroadcastPage();
        }

        private void BuildHomePage()
        {
            // Each step skips its tab when the URL is null or fails IsValidatedUrl.
            var url = GetCurrentUrl(1);
            if (!IsValidatedUrl(url)) return;
            var builder = new AllocineSeriesBuilderHomePage(Driver, url, _series);
            builder.Build();
        }

        private void BuildEpisodesPage()
        {
            var url = GetCurrentUrl(2);
            if (!IsValidatedUrl(url)) return;
            var builder = new Builders.AllocineSeriesBuilder.AllocineSeriesBuilderSeasonsPage(Driver, url, _series);
            builder.Build();
        }

        private void BuildCastingPage()
        {
            var url = GetCurrentUrl(3);
            if (!IsValidatedUrl(url)) return;
            var builder = new AllocineSeriesBuilderCastingPage(Driver, url, _series);
            builder.Build();
        }

        private string GetCurrentUrl(int index)
        {
            var linkNode = PageResult.SelectSingleNode("//div[@class='tabs_main']//ul//li[" + index + "]//a");
            if (linkNode == null) return null;
            var hrefAttribute = linkNode.Attributes["href"];
            if (hrefAttribute == null) return null;
            return "http://www.allocine.fr/" + hrefAttribute.Value;
        }

        private void BuildCriticsPage()
        {
        }

        private void BuildPhotosPage()
        {
            var url = GetCurrentUrl(6);
            if (!IsValidatedUrl(url)) return;
            var builder = new AllocineSeriesPhotoPartBuilder(Driver, url, _series);
            builder.Build();
        }

        private void BuildBroadcastPage()
        {
            var url = GetCurrentUrl(4);
            if (!IsValidatedUrl(url)) return;
            var builder = new Builders.AllocineSeriesBuilder.AllocineSeriesBuilderBroadcastPage(Driver, url, _series);
            builder.Build();
        }
    }
}
