/*
 * Processes one alphabetical listing page of persons. Each heading link becomes a person URL. The
 * person is loaded from MongoContext by that URL or created new, filled by
 * AllocinePersonPartConstructorBuilder, and saved through the IPersonUpdater resolved under the
 * Save name. A failing person is logged and the loop moves on, but a page with no person links
 * throws; AllocinePersonBuilderPages relies on that exception to stop paging a letter.
 */
using System;
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Persons;
using Common.Updaters._Series;
using Common.Updaters.Persons;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using Unity;

// ReSharper disable  PossibleNullReferenceException

namespace CineBot.Parser.Builders.AllocinePersonBuilders
{
   public class AllocinePersonBuilderPage : GenericBuilder
    {
        /// <summary>
        /// XPath of the person name links in the listing's content zone; it is public so it can be
        /// read from outside this class.
        /// </summary>
        public const string PersonPagesPattern = "//div[@id='contentlayout']//div[contains(@class,'colcontent')]//div[contains(@class,'contenzone')]//h2//a";

        public AllocinePersonBuilderPage(IWebDriver driver, string url) : base(driver, url)
        {
        }


        public override void Build()
        {
            LoadPage();
            string pattern = PersonPagesPattern;
            var aNodes = PageResult.SelectNodes(pattern);
            if (aNodes == null)
            {
                // This exception is the end-of-letter signal for AllocinePersonBuilderPages, not
                // only an error.
                throw new Exception(string.Format("SelectNodes return null with this pattern {0}", pattern));
            }
            aNodes.ToList().ForEach(item =>
            {
                try
                {
                    var hrefAttribute = item.Attributes["href"];
                    if (hrefAttribute == null)
                    {
                        return;
                    }
                    var personUrl = @"http://www.allocine.fr/" + hrefAttribute.Value;
                    if (!IsValidatedUrl(personUrl))
                    {
                        
                        return;
                    }
                    // Reusing the stored record makes the sub-builders merge into existing data,
                    // which the save then writes back.
                    var personDataBase = MongoContext.Instance.PersonFactory.GetPersonByUrl(personUrl) ?? 
                                         new Person {Link = personUrl};



                    // The part builder uses the same Driver as this page and changes
                    // personDataBase in place before it is saved.
                    new AllocinePersonPartConstructorBuilder(Driver, personUrl, personDataBase).Build();
                    var updater = Container.Resolve<IPersonUpdater>(EntityUpdaterType.Save.ToString());
                    updater.Update(personDataBase);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());

                }
            });
          
            
        }

    }
}
