/*
 * Reads the category menu of an already loaded page into summaries holding a name, a link and an
 * item count, then syncs them with the service. Build only reads PageResult, so the caller must
 * load the page first. Persist must follow Build, or it has no categories to compare. Persist adds
 * categories the service lacks and updates those whose count changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.BotService;
using CineBot.Parser;
using Common.SharedObject.Category;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.ParserLib
{
    public class AllocineCategoriesParser : GenericBuilder
    {
        public const string _categoriePattern = "//div[@id='col_left']//div[@class='left_col_menu_item']";

        private List<CategoryResum> _categories;

        public AllocineCategoriesParser(IWebDriver driver, string url)
            : base(driver, url)
        {
            _categories = new List<CategoryResum>();
        }

        public override void Build()

        {
            // A missing menu is fatal, while a bad entry further down is only logged and skipped.
            var categoriesPagesResults = PageResult.SelectNodes(_categoriePattern);

            if (categoriesPagesResults == null)
                throw new Exception(string.Format("SelectNodes return null with this pattern {0}", _categoriePattern));

            // Only the first matched menu is read. Each of its list items is expected to hold a
            // link and a count span.
            var categoryNodes = categoriesPagesResults[0].SelectNodes(".//ul//li");

            categoryNodes.ToList().ForEach(categoryPack =>
            {
                try
                {
                    var linkNode = categoryPack.Element("a");
                    var spanNode = categoryPack.Element("span");


                    if (linkNode != null && spanNode != null)
                    {
                        // A span such as "(42)" becomes "42" and then 42. Text that does not parse
                        // gives 0.
                        var countString = spanNode.InnerText.Replace("(", string.Empty).Replace(")", string.Empty)
                            .Trim();

                        var count = Utility.ToNumber<long>(countString).HasValue
                            ? Utility.ToNumber<long>(countString).Value
                            : 0;

                        // Date is the time of parsing, and the href is appended to the site root
                        // exactly as it stands.
                        _categories.Add(new CategoryResum
                        {
                            Date = DateTime.Now,
                            Name = linkNode.InnerText,
                            ElementsNumber = count,
                            Link = "http://www.allocine.fr/" + linkNode.Attributes["href"].Value
                        });
                    }
                   
                }
                catch (Exception exception)
                {
                   Logger.Error(exception.ToString);
                }
            });
        }

        public void Persist()
        {
            var existCategories = Proxy.GetCategories();

            // A category counts as new when it equals no stored category.
            var add =
                _categories.Where(
                    a => existCategories.Count == 0 || existCategories.All(b => !b.Equals(a))).ToList();

            if (add.Any())
                Proxy.AddCategory(add);

            // Updates are parsed categories that equal a stored one but carry a different element
            // count. If Equals compared counts, this list would always be empty.
            var update = _categories.Where(a => existCategories.Any(b => a.Equals(b) && a.ElementsNumber != b.ElementsNumber)).ToList();

            if (update.Any())
                Proxy.UpdateCategory(update);
        }
    }
}
