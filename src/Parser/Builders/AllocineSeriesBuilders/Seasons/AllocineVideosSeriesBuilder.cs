/*
 * Turns one video card HTML node into a Video created by the video factory. The card's title link
 * is required, and without it Build returns null. The title, the thumbnail image (read from src,
 * or from data-src when src is not an image URL) and the "minutes:seconds" duration are filled
 * when found. Missing ones are logged and left unset.
 */
using Common.Containers;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using System;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public class AllocineVideosSeriesBuilder : IVideoFilmBuilder
    {
        private readonly IProviderLogger _logger;
        private readonly IVideoFactory _videoFactory;

        #region Constructors

        /// <summary>
        /// Private so that every instance goes through the logger constructor, which chains to this
        /// one for the factory.
        /// </summary>
        private AllocineVideosSeriesBuilder()
        {
            _videoFactory = UnityContainerCommon.GetContainer().Resolve<IVideoFactory>();
        }

        public AllocineVideosSeriesBuilder(IProviderLogger logger)
            : this()
        {
            _logger = logger;
        }

        #endregion

        #region Utilities

        /// <summary>
        /// A null node throws ArgumentNullException, while a card without a title link returns
        /// null, so callers must handle a null Video.
        /// </summary>
        public Video Build(HtmlNode node, VideoType videoType)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            string link = node.SelectSingleNode(".//div[contains(@class,'meta')]//div[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')]")?.Attributes["href"]?.Value;
            if (link.IsNullOrEmpty())
            {
                _logger.Error(string.Format("Pattern {0} cannot match this page.",
                    ".//div[contains(@class,'meta')]//div[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')]"
                    ));
                return null;
            }

            Video video = _videoFactory.CreateVideo();
            video.Link = link;
            video.Type = videoType;
            video.Title = node.SelectSingleNode(".//div[contains(@class,'meta')]//div[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')]")?.InnerText.InnerTextCleaner().Trim();
            video.Image = node.SelectSingleNode(".//figure[contains(@class,'thumbnail')]//img[contains(@class,'thumbnail-img')]")?.Attributes["src"]?.Value;
            // When src is not accepted by IsImageUrl, the data-src attribute of the same img is
            // read instead.
            if (!video.Image.IsImageUrl())
            {
                video.Image = node.SelectSingleNode(".//figure[contains(@class,'thumbnail')]//img[contains(@class,'thumbnail-img')]")?.Attributes["data-src"]?.Value;
            }

            // Only logged. The video is still returned without an image.
            if (video.Image.IsNullOrEmpty())
            {
                _logger.Error(string.Format("Pattern {0} cannot match this page.",
                    ".//figure[contains(@class,'thumbnail')]//img[contains(@class,'thumbnail-img')]"
                    ));
            }

            var timeNode = node.SelectSingleNode(".//figure[contains(@class,'thumbnail')]//span[contains(@class,'thumbnail-count')]");
            if (timeNode == null)
            {
                _logger.Error(string.Format("Pattern {0} cannot match this page.", 
                    ".//figure[contains(@class,'thumbnail')]//span[contains(@class,'thumbnail-count')]"
                    ));
            }
            else
            {
                // For example, "2:35" splits into minutes 2 and seconds 35, giving 00:02:35. Text
                // with no colon or non-digit parts makes int.Parse or the indexer throw, and Build
                // does not catch it.
                var durationArray = timeNode.InnerText.InnerTextCleaner().Split(':');
                var minutes = int.Parse(durationArray[0]);
                var seconds = int.Parse(durationArray[1]);
                video.Time = new TimeSpan(0, minutes, seconds);
            }

            return video;
        }

        #endregion
    }
}
