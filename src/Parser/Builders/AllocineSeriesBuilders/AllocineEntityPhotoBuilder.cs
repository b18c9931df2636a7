/*
 * Loads one gallery photo page and records its image on the entity's photo list. The image URL
 * comes from the gallery img's src, or from data-src when src is empty or not an image URL.
 * Promotional photos are ignored. An existing entry with the same image is updated in place,
 * otherwise a new one is created through the resolved IPhotoFactory. Every person linked under the
 * caption's Stars block who is already a participant of the entity gets their Id attached to that
 * photo.
 */
using System;
using Common.Containers;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;
using System.Linq;
using CineBot.Parser.Builders.EntityFactories.Photos;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineEntityPhotoBuilder : IEntityPhotoBuilder
    {
        private readonly IProviderLogger _logger;
        private readonly IPhotoFactory _photoFactory;

        /// <summary>
        /// The photo factory is taken from the shared Unity container, so each constructor needs
        /// that container to have IPhotoFactory registered.
        /// </summary>
        public AllocineEntityPhotoBuilder ()
        {
            this._photoFactory = UnityContainerCommon.GetContainer ().Resolve<IPhotoFactory> ();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the photo factory is resolved before the
        /// logger is stored.
        /// </summary>
        public AllocineEntityPhotoBuilder (IProviderLogger logger) : this ()
        {
            this._logger = logger;
        }

        public void Build (IWebDriver driver, string url, IPageLoader loader, IEntityPersonPhotos entity)
        {
            HtmlNode allPageCode = loader.LoadPage (driver, url);

            var photo = allPageCode.SelectSingleNode (
                "//main//figure[contains(@class,'gallery-figure')]//picture[contains(@class,'picture')]//img[contains(@class,'gallery-media')]")
            ?.Attributes["src"]?.Value;
            // The src attribute may hold an unusable value, so the same img node is read again for
            // data-src.
            if(photo.IsNullOrEmpty() || !photo.IsImageUrl())
            {
                photo = allPageCode.SelectSingleNode (
                "//main//figure[contains(@class,'gallery-figure')]//picture[contains(@class,'picture')]//img[contains(@class,'gallery-media')]")
            ?.Attributes["data-src"]?.Value;
                if (photo.IsNullOrEmpty () || !photo.IsImageUrl ())
                {
                    this._logger.Error (
                        "Impossible to match page with pattern //main//figure[contains(@class,'gallery-figure')]//picture[contains(@class,'picture')]//img[contains(@class,'gallery-media')]");
                    return;
                }
            }

            // A caption description containing "Photo promotionnelle" stops the method before the
            // entity is changed.
            if(allPageCode.SelectSingleNode("//main//figcaption[contains(@class,'gallery-figcation')]//div[contains(@class,'gallery-description')]")?.InnerText.Contains("Photo promotionnelle") == true)
            {
                this._logger.Info("this is promotionnal photo. It's ignored.");
                return;
            }

            // Item1 is stored as Height and Item2 as Width below.
            Tuple<int, int> heigthWidth = photo.GetHeigthWidthImage ();

            if (entity.Photos == null)
            {
                entity.Photos = new System.Collections.Generic.List<PhotoWithPersons> ();
            }

            // Photos are identified by their image URL. Reusing a matching entry lets the size and
            // link below overwrite it rather than creating a second record.
            var personPhoto = entity.Photos.FirstOrDefault (a => a.Image == photo) ?? new PhotoWithPersons(this._photoFactory.CreatePhoto());

            personPhoto.Height = heigthWidth.Item1;
            personPhoto.Width = heigthWidth.Item2;
            personPhoto.Link = url;
            personPhoto.Image = photo;

            // The entry is added only when it is new. An existing entry was already updated in
            // place above.
            if (entity.Photos.All (a => a.Image != photo))
            {
                entity.Photos.Add (personPhoto);
            }



            var persons =
                allPageCode.SelectNodes (
                    "//main//figure[contains(@class,'gallery-figure')]//figcaption[contains(@class,'gallery-figcation')]//*[contains(@class,'gallery-info')]//*[contains(@class,'item-block') and contains(text(),'Stars')]//a");

            // When no Stars links exist, the photo stays recorded but no persons are attached.
            if (persons == null)
            {
                this._logger.Error (
                    "pattern //main//figure[contains(@class,'gallery-figure')]//figcaption[contains(@class,'gallery-figcation')]//*[contains(@class,'gallery-info')]//*[contains(@class,'item-block') and contains(text(),'Stars')]//a doesn't match in page");
                return;
            }

            foreach (HtmlNode per in persons)
            {
                var personLink = per.Attributes?["href"]?.Value;
                if (personLink == null)
                {
                    this._logger.Error ($"There is no link in this html : {per}");
                    continue;
                }
                // The relative href is prefixed with the site root so it compares equal to the
                // participants' stored Link values.
                var localLink = $"http://www.allocine.fr/{personLink}";

                // Only links already known as participants are considered. Unknown persons are
                // silently skipped.
                if (!entity.GetAllParticipants ().All (b => b.Link != localLink))
                {
                    PersonBase personSaved =
                        entity.GetAllParticipants ().FirstOrDefault (b => b.Link == localLink);

                    if (personSaved == null)
                    {
                        this._logger.Error ($"person {personLink} does longer exist on episode participant list");
                    }
                    else
                    {
                        // Participants without an Id are skipped, and an Id already on the photo
                        // is not added twice.
                        if (personSaved.Id.IsNullOrEmpty () == false && personPhoto.Persons.All(p => p != personSaved.Id))
                        {
                            personPhoto.Persons.Add (personSaved.Id);
                        }
                    }
                }
            }
        }
    }
}
