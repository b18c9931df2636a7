/*
 * Reads one listing page of persons. For each linked person it fetches the stored Person by link
 * or creates one, fills it through AllocinePersonPartConstructorBuilder and persists it. A page
 * with no matching links makes Build throw, and the letter loop in AllocinePersonBuilderPages
 * stops the current letter on that exception. A failure on one person is logged, and the loop goes
 * on with the next.
 */
using System;
using System.Linq;
using Common.SharedObject.Persons;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    public class AllocinePersonBuilderPage : GenericBuilder
    {
        public AllocinePersonBuilderPage(IWebDriver driver, string url)
            : base(driver, url)
        {
        }
        public const string _personPagesPattern = "//div[@id='contentlayout']//div[contains(@class,'colcontent')]//div[contains(@class,'contenzone')]//h2//a";
        public override void Build()
        {
            LoadPage();
        
            var personLinksNode = PageResult.SelectNodes(_personPagesPattern);
            if (personLinksNode == null)
                throw new Exception($"SelectNodes return null with this pattern {_personPagesPattern}");
            personLinksNode.ToList().ForEach(item =>
            {
                try
                {
                    var attribute = item.Attributes["href"];
                    if (attribute == null) return;
                    var newLink = "http://www.allocine.fr/" + attribute.Value;
                    if (!IsValidatedUrl(newLink)) return;

                    // Reusing a stored person keeps its existing data, which the builders then add
                    // to before it is persisted.
                    var person = Proxy.GetPersonByUrl(newLink) ?? new Person { Link = newLink };
          
            var personBuilder = new AllocinePersonPartConstructorBuilder(Driver, newLink, person);
            personBuilder.Build();
            var persisters = new PersonPersisters(person);
            persisters.Persist();
            
                  }
                  catch (Exception ex)
                  {
                      Logger.Error(ex.ToString());
                  }
            });
        
        }
    }
}
