/*
 * Attaches one photo from an IMDb media viewer page to an entity and tags the photo with the
 * entity's participants credited on that page. The photo's image address picks an existing entry
 * in the entity's photo list, or a new one from the photo factory, and its size, link and image
 * are refreshed. Each credited name is then compared with every participant's FullName. When a
 * matching participant has no Id, the Id is resolved through the persons provider by link, and the
 * Id is added to the photo's person list.
 */
using Common.Containers;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.Providers.Persons;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using System;
using System.Linq;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class IMDBEpisodePhotoBuilder : IEntityPhotoBuilder
    {
        private readonly IProviderLogger _logger;
        private readonly IPhotoFactory _photoFactory;
        private readonly IPersonsProvider _personsProvider;

        private IMDBEpisodePhotoBuilder()
        {
            var container = UnityContainerCommon.GetContainer();
            _photoFactory = container.Resolve<IPhotoFactory>();
            _personsProvider = container.Resolve<IPersonsProvider>();
        }

        public IMDBEpisodePhotoBuilder(IProviderLogger logger) : this()
        {
            _logger = logger;
        }

        public void Build(IWebDriver driver, string url, IPageLoader loader, IEntityPersonPhotos entity)
        {
            // The url is a path on the IMDb site, and the host is prefixed here.
            var page = loader.LoadPage(driver, string.Format("{0}{1}", "https://www.imdb.com", url));

            var photo =
                page.SelectSingleNode(
                    "//div[contains(@class,'pswp__scroll-wrap')]//div[contains(@class,'pswp__item')][2]//img");

            var photoImage = photo?.Attributes["src"]?.Value;
            if(Utility.IsNullOrEmpty(photoImage))
            {
                _logger.Error("pattern //div[contains(@class,'pswp__scroll-wrap')]//div[contains(@class,'pswp__item')][2]//img doesn't match in page");
                return;
            }

            // A source that is not an image address stops here without logging, before the
            // entity's photo list is touched.
            if(!Utility.IsImageUrl(photoImage))
            {
                return;
            }

            // Item1 is stored as the height and Item2 as the width.
            var heigthWidth = Utility.GetHeigthWidthImage(photoImage);

            if (entity.Photos == null)
            {
                entity.Photos = new System.Collections.Generic.List<PhotoWithPersons>();
            }


            var photoInEntity = entity.Photos.FirstOrDefault(a => a.Image == photoImage) ?? new PhotoWithPersons(_photoFactory.CreatePhoto());
            photoInEntity.Height = heigthWidth.Item1;
            photoInEntity.Width = heigthWidth.Item2;
            photoInEntity.Link = url;
            photoInEntity.Image = photoImage;

            // A photo found by image address is updated in place, so only a new one is added.
            if (entity.Photos.All(a => a.Image != photoImage))
            {
                entity.Photos.Add(photoInEntity);
            }
                
            var authors = page.SelectNodes("//div[contains(@class,'mediaviewer-image-info')]//p//a");
            
            // With no credits the photo stays on the entity but untagged.
            if(authors == null)
            {
                _logger.Error("pattern //div[contains(@class,'mediaviewer-image-info')]//p//a doesn't match in page");
                return;
            }

            authors.ForEach(a =>
            {
                var photoAuthors = entity.GetAllParticipants();
                photoAuthors.ForEach(pa =>
                {
                    if (Utility.InnerTextCleaner(a.InnerText).Trim() == pa.FullName)
                    {

                        if (Utility.IsNullOrEmpty(pa.Id))
                        {
                            var person = _personsProvider.GetPersonByLink(pa.Link);

                            if (person == null)
                            {
                                _logger.Error($"User {pa.Link} does longer exist");
                                // This return leaves only the current participant; the remaining
                                // participants and names are still checked.
                                return;
                            }

                            // The resolved Id is written back to the participant, so later matches
                            // reuse it without another lookup.
                            pa.Id = person.Id;
                        }

                        if (!Utility.IsNullOrEmpty(pa.Id) && !photoInEntity.Persons.Contains(pa.Id))
                        {
                            // An Id already on the photo is not added again.
                            photoInEntity.Persons.Add(pa.Id);
                        }

                    }
                });
            });

        }
    }
}
