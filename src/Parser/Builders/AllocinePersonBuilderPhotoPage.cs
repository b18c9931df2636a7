/*
 * Adds up to 50 promotional photos from a person's photo page to that person, building each
 * through PersonPhotoFactory with the web driver and skipping any photo whose Image matches one
 * already in the list.
 */
using Common.SharedObject;
using Common.SharedObject.Persons;
using CineBot.Parser.Builders.EntityFactories.Photos;
using MoreLinq;
using OpenQA.Selenium;
using System.Linq;

namespace CineBot.Parser.Builders
{
    public class AllocinePersonBuilderPhotoPage : GenericBuilder
    {
        private readonly Person _person;

        public AllocinePersonBuilderPhotoPage(IWebDriver driver, string url, Person person)
            : base(driver, url)
        {
            _person = person;
        }

        public override void Build()
        {
            LoadPage();

            const string select = "//main[@id='content-layout']//a[contains(@class, 'shot-item')]";

            var pageNodes = PageResult.SelectNodes(select);

            if (pageNodes == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", select));
                return;
            }

            // Only the first 50 matching links are built; later ones on the page are ignored.
            pageNodes.Take(50).ForEach(item =>
            {
                var factory = new PersonPhotoFactory(item, Driver);
                factory.Build();

                // Compares against photos already present, including ones from earlier builds, so
                // a repeated image is not added twice.
                if(_person.PromotionalPhotos.All(a => a.Image != factory.Photo.Image))
                    _person.PromotionalPhotos.Add(factory.Photo);
            });
        }
    }
}
