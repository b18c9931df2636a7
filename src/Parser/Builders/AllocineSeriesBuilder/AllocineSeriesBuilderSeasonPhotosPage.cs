/*
 * Reads the season photo blocks from a series photos page and adds the photos of the block
 * matching this season's position to Season.Photos. Photos are deduplicated by link.
 */
using Common.SharedObject.ESeries;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using CineBot.Parser.Builders.EntityFactories.Photos;
using MoreLinq;
using OpenQA.Selenium;
using System.Linq;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.AllocineSeriesBuilder
{
    public class AllocineSeriesBuilderSeasonPhotosPage : AllocineSeriesBuilderSeasonPart
    {
        public AllocineSeriesBuilderSeasonPhotosPage (IWebDriver driver, string url, Season season) :
            base (driver, url, season)
        {
        }

        public override void Build ()
        {
            // The page is loaded before PageResult is queried.
            this.LoadPage ();

            var photosNodes = this.PageResult.SelectNodes ("//div[@id='col_main']//div[contains(@class, 'list_photo')]");

            // A page without any photo block leaves the season untouched.
            if(photosNodes == null)
            {
                return;
            }

            if (photosNodes.Count > 1)
            {
                // Block index i matches season position i + 1, so with three blocks season 2 takes
                // the second block. Reversing changes only the visiting order. A position outside
                // the block count adds nothing.
                photosNodes.Select ((o, i) => new {node = o, index = i}).Reverse ().ForEach (photosPack =>
                {
                    if (this.Season.Position == photosPack.index + 1)
                    {
                        this.BuildPhotos (photosPack.node);
                    }
                });
            }
            else if (photosNodes.Count == 1)
            {
                // A lone block is used whatever the season's position.
                this.BuildPhotos (photosNodes.FirstOrDefault ());
            }
        }

        private void BuildPhotos (HtmlNode node)
        {
            node.SelectNodes (".//ul/li").ForEach (photoNode =>
            {
                var factory = new SeriesPhotoFactory (photoNode);
                factory.Build ();
                // A photo whose Link is already in the season is skipped, so repeated runs add no
                // duplicates.
                if (this.Season.Photos.All (a => a.Link != factory.Photo.Link))
                {
                    this.Season.Photos.Add (factory.Photo);
                }
            });
        }
    }
}
