/*
 * Runs the series crawl. Build first stores the series category list and then walks the series
 * listing pages, both starting from the series-tv section. The name helpers read the loaded page
 * and are available to subclasses.
 */
using System;
using HtmlAgilityPack;
using Common.SharedObject.ESeries;
using Common.SharedObject.Elements;
using Common.SharedObject.Photos;
using OpenQA.Selenium;
using Evrifen.Service.Utilities;
using Common.SharedObject.SeriesPart;
using CineBot.Parser;
using CineBot.BotService;

namespace CineBot.ParserLib
{
    public class AllocineSeriesBuilder : GenericBuilder
    {
        protected Series Series;

        public AllocineSeriesBuilder(IWebDriver driver, string url) : base(driver, url)
        {
        }

        /// <summary>
        /// Returns null unless a subclass overrides it.
        /// </summary>
        protected virtual string GetName()
        {
            return null;
        }

        protected string GetSpanName()
        {
            return GetLocalName("//div[@id='title']//span");
        }

        protected string GetLinkName()
        {
            return GetLocalName("//div[@id='title']//a");
        }

        /// <summary>
        /// The name is the head title text before its first "-", with line breaks removed and the
        /// result trimmed. For example, a title "Lost - Series" gives "Lost". A page without a
        /// title throws.
        /// </summary>
        protected virtual string GetLocalName(string pattern)
        {
            HtmlNode nameNode = PageResult.SelectSingleNode("//head/title");

            if (nameNode != null)
                return
                    nameNode.InnerText.Split(new[] {"-"}, StringSplitOptions.RemoveEmptyEntries)[0].Replace("\n", string.Empty)
                        .Replace("\r", string.Empty).Trim();

            throw new Exception("impossible to parse the series's nam. nameNode return null.");
        }

        private void BuildCategories()
        {
            // The categories page is loaded explicitly because the categories parser's Build only
            // reads a page that is already loaded.
            var categoriesBuilder = new AllocineCategoriesParser(Driver, "http://www.allocine.fr/series-tv/");
            categoriesBuilder.LoadPage();
            categoriesBuilder.Build();
            categoriesBuilder.Persist();
        }

        private void BuildSeries()
        {
            // The pages builder loads this URL itself before walking the numbered pages.
            var seriesPagesBuilder = new AllocineSeriesBuilderPages(Driver, "http://www.allocine.fr/series-tv/");
            seriesPagesBuilder.Build();
        }

        public override void Build()
        {
            BuildCategories();
            BuildSeries();
        }
    }
}
