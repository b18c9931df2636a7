using System;
using System.Linq;
using CineBot.Parser.Builders.EntityFactories.Videos;
using Common.SharedObject;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Videos
{
    /// <summary>
    /// Builds a video entry from a series video card.
    /// </summary>
    public class SeriesVideoBuilder : VideoBuilder
    {
        #region Ctor

        public SeriesVideoBuilder(HtmlNode node)
            : base(node)
        { }

        #endregion Ctor

        public override void Build()
        {
            try
            {
                //div composé du lien = lien de la video, image =image miniature de la video, durée de la video 
                HtmlNode thumbsNode = Node.SelectSingleNode(".//div[contains(@class,'thumbs')]");
                // The first direct anchor under the thumbs block holds both the link and the
                // thumbnail image.
                HtmlNode linkNode = thumbsNode?.Element("a");
                //recupere le lien de la bande annonce
                if (linkNode == null) return;
                Video.Link = $"http://www.allocine.fr/{linkNode.Attributes["href"].Value}";

                //recupere le lien de l image de la miniature
                HtmlNode imageNode = linkNode.Element("img");
                //recupere image 
                if (imageNode == null) return;
                Video.Image = imageNode.Attributes["src"].Value;

                //div composé de la duree de la video
                HtmlNode detailNode = thumbsNode.SelectSingleNode(".//div[@class='time-watchPlaylist']//time");
                if (detailNode == null) return;
                // As in the person builder, the first part is read as minutes and the second as
                // seconds; "1:05" gives 65 seconds.
                string[] detailsTime = detailNode.InnerText.Replace("\r\n", string.Empty).Split(':');
                int minutes = int.Parse(detailsTime[0]);
                int seconds = int.Parse(detailsTime[1]);
                Video.Time = new TimeSpan(0, minutes, seconds);

                // The figcaption must be a direct child of the card node, not a deeper descendant.
                HtmlNode figureInfo = Node.Element("figcaption");
                HtmlNode titleNode = figureInfo?.SelectSingleNode(".//div[contains(@class,'titlebar')]//span");
                if (titleNode == null) return;

                Video.Title = titleNode.InnerText.Replace("\r\n", string.Empty);

                // The same case-sensitive title matching as for films sets the video type.
                if (Video.Title.Contains("Bande-annonce"))
                    Video.Type = VideoType.Trailer;
                else if (Video.Title.Contains("EXTRAIT"))
                    Video.Type = VideoType.Extract;
                else
                    Video.Type = VideoType.Video;
            }
            catch (Exception e)
            {
                // Errors are logged and the partly filled video is kept.
                Logger.Error(e.ToString());
            }
        }
    }
}
