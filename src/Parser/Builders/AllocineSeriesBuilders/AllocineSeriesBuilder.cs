/*
 * Entry point for series parsing: Build only runs the series-pages builder on the series listing
 * URL with this builder's driver. The name helpers read the page held in PageResult and are meant
 * for subclasses, and GetName returns null unless it is overridden.
 */
using Common.Containers;
using Common.SharedObject.ESeries;
using CineBot.Parser.Builders.EntityFactories.Directors;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using System;
using CineBot.Parser.Builders.EntityFactories;
using CineBot.Parser.Builders.EntityFactories.Actors;
using CineBot.Parser.Builders.EntityFactories.Producers;
using Evrifen.Teamcity.Loggers;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesBuilder : GenericBuilder
    {
        protected Series Series;

        public AllocineSeriesBuilder(IWebDriver driver, string url) : base(driver, url)
        {
        }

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
        /// Takes the page's head title, splits it on every "-", and keeps the first non-empty piece
        /// with line breaks removed and spaces trimmed, so "Name - Série TV" gives "Name". Throws
        /// when the head has no title.
        /// </summary>
        protected virtual string GetLocalName(string pattern)
        {
            var nameNode = PageResult.SelectSingleNode("//head/title");

            if (nameNode != null)
            {
                return nameNode.InnerText.Split(new[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[0].Replace("\n", string.Empty).Replace("\r", string.Empty).Trim();
            }

            throw new Exception($"impossible to parse the series's nam. nameNode return null.");
        }


        /// <summary>
        /// The page is loaded before parsing, and parsing comes before the categories are saved.
        /// </summary>
        private void BuildCategories()
        {
            var builder = new AllocineCategoriesParser(Driver, "http://www.allocine.fr/series-tv/");

            builder.LoadPage();
            builder.Build();
            builder.Persist();
        }


       

        private void BuildSeries()
        {
            var builder = new AllocineSeriesBuilderPages(Driver, "http://www.allocine.fr/series-tv/");
            builder.Build();
        }

        public override void Build()
        {
            BuildSeries();
        }
    }
}
