/*
 * Loads a person's page and copies the text of the first long biography block into the given
 * Person's Biography. It queries PageResult after LoadPage. If the XPath matches nothing, or no
 * block is long enough, it logs and returns, and any existing Biography is left unchanged.
 */
using System.Linq;
using Common.SharedObject.Persons;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    public class AllocinePersonBuilderBibliophraphyPage : GenericBuilder
    {
        private readonly Person _person;

        public AllocinePersonBuilderBibliophraphyPage(IWebDriver driver, string url, Person person) : base(
            driver, url)
        {
            _person = person;
        }

        public override void Build()
        {
            LoadPage();

            const string bibliographyPattern = "//main[@id='content-layout']//section[2]//div[@class='person-biography']";
            var biographyNodes = PageResult.SelectNodes(bibliographyPattern);
            if (biographyNodes == null)
            {
                Logger.Info($"pattern {bibliographyPattern} doesn't match");
                return;
            }

            // Only blocks whose inner text exceeds 150 characters qualify. A 150-character block
            // is skipped and a 151-character one is taken. Among several qualifying blocks, the
            // first in document order wins.
            var biographyNode =
                    biographyNodes.FirstOrDefault(a => a.InnerText.Length > 150);

            if (biographyNode == null)
            {
                Logger.Info("no bibliography found in this page");
                return;
            }

            _person.Biography = biographyNode.InnerText;
        }
    }
}
