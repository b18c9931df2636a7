/*
 * Scrapes the category filter list into CategoryResum records and syncs them with the stored
 * collection. Build does not load a page, so LoadPage must be called first; without it PageResult
 * is null. Persist should run after Build. It adds scraped categories that have no equal stored
 * entry, and updates the entries whose element count has changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Category;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;
using Common.Datas.CollectionFactories;

namespace CineBot.Parser.Builders
{
    public class AllocineCategoriesParser : GenericBuilder
    {
        public const string CategoriePattern = "//div[@class='filter-entity-section']//ul[@class='filter-entity-word']//li[@class='filter-entity-item']";
        private readonly List<CategoryResum> _categories;

        public AllocineCategoriesParser(IWebDriver driver, string url)
            : base(driver, url)
        {
            _categories = new List<CategoryResum>();
        }

        #region methods
        public override void Build()
        {
            var categoryNodes = PageResult.SelectNodes(CategoriePattern);

            if (categoryNodes == null)
            {
                // Unlike the other builders, an empty match throws instead of logging, so a
                // changed page layout stops the run.
                throw new Exception(string.Format("SelectNodes return null with this pattern {0}", CategoriePattern));
            }

            categoryNodes.ToList().ForEach(categoryNode =>
            {
                try
                {
                    var linkNode = categoryNode.Element("a");
                    var countNode = categoryNode.Element("span");
                    // Items that lack either the link anchor or the count span are skipped.
                    if (linkNode != null && countNode != null)
                    {
                        _categories.Add(new CategoryResum
                        {
                            Date = DateTime.Now,
                            Name = linkNode.InnerText,
                            ElementsNumber = countNode.InnerText.Replace("(", string.Empty).Replace(")", string.Empty).Trim().ToNumber<long>() ?? 0,
                            Link = "http://www.allocine.fr/" + linkNode.Attributes["href"].Value
                        });
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                }
            });
        }

        public void Persist()
        {
            // Read once before any write, so both the add check and the update check compare
            // against the state that existed before this call.
            var existCategories = MongoContext.Instance.CategoryResumFactory.GetItems();

            // "New" means no stored item equals the scraped one under CategoryResum.Equals.
            var addCategories = _categories.Where(a => existCategories.Count == 0 || existCategories.All(b => !b.Equals(a))).ToList();

            if (addCategories.Any())
            {
                MongoContext.Instance.CategoryResumFactory.Add(addCategories);
            }

            // For example, stored count 40 and scraped count 42 on equal categories means the
            // category is updated; equal counts cause no write, and Date differences are ignored.
            var updateCategories = _categories.Where(a => existCategories.Any(b => a.Equals(b) && a.ElementsNumber != b.ElementsNumber)).ToList();

            if (updateCategories.Any())
            {
                MongoContext.Instance.CategoryResumFactory.Update(updateCategories);
            }
        }
        #endregion
    }
}
