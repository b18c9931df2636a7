/*
 * Reads up to the first 15 shot links on a person's photo page and turns each into a photo with
 * PersonPhotoFactory, which is given the link node and the driver. A photo is added to
 * PromotionalPhotos only when no stored photo has the same Image. PhotosCount is then refreshed
 * from the person's GetPhotosCount. When the page shows no shots, this is logged and both the
 * photos and the count stay as they were.
 */
using CineBot.Parser.Builders.EntityFactories.Photos;
using Common.SharedObject.Persons;
using MoreLinq;
using OpenQA.Selenium;
using System.Linq;

namespace CineBot.Parser.Builders.AllocinePersonBuilders
{
    public class AllocinePersonBuilderPhotoPage : GenericBuilder
    {
        private readonly Person _person;

        public AllocinePersonBuilderPhotoPage(IWebDriver driver, string url, Common.SharedObject.Persons.Person person)
            : base(driver, url)
        {
            _person = person;
        }


        public override void Build()
        {
            LoadPage();
            string pattern = "//main[@id='content-layout']//a[contains(@class, 'shot-item')]";
            var photoNodes = PageResult.SelectNodes(pattern);
            if (photoNodes == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", pattern));
                return;
            }
            photoNodes.Take(15).ForEach(item =>
            {
                var photoFactory = new PersonPhotoFactory(item, Driver);
                photoFactory.Build();
                // Comparing by Image keeps repeated runs on a stored person from adding the same
                // photo twice.
                if (_person.PromotionalPhotos.All(a => a.Image != photoFactory.Photo.Image))
                {
                    _person.PromotionalPhotos.Add(photoFactory.Photo);
                }
            });

            _person.PhotosCount = _person.GetPhotosCount();
           
        }
    }
}
