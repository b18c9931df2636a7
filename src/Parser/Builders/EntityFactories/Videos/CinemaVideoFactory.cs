/*
 * Builds a video from one movie video card: link and thumbnail from the figure, then title, type
 * and view count from the meta block. Each missing node ends the build with the fields read so
 * far. Any exception is caught, so a parse failure also leaves a partial video.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using CineBot.Parser.Builders.EntityFactories.Videos;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Videos
{
    public class CinemaVideoFactory : VideoBuilder
    {
        #region Ctor

        public CinemaVideoFactory(HtmlNode node)
            : base(node)
        { }

        #endregion Ctor

        public override void Build()
        {
            try
            {
                //div composé du lien = lien de la video, image =image miniature de la video, durée de la video 
                HtmlNode divVideoNode = Node.SelectSingleNode(".//figure[contains(@class,'thumbnail')]")?.SelectSingleNode(".//*[contains(@class,'thumbnail-container')]");
                //recupere le lien de la bande annonce
                if (divVideoNode == null) return;
                Video.Link = $"http://www.allocine.fr/{divVideoNode.Attributes["href"].Value}";

                //recupere le lien de l image de la miniature
                HtmlNode imageNode = divVideoNode.SelectSingleNode(".//img[contains(@class,'thumbnail-img')]");
                //recupere image 
                if (imageNode == null) return;
                Video.Image = imageNode.Attributes["src"].Value;

                //div composé de la duree de la video
                HtmlNode detailNode = divVideoNode.SelectSingleNode(".//span[contains(@class,'thumbnail-count')]");
                // The duration node is only checked for presence; its text is not read.
                if (detailNode == null) return;

                HtmlNode divInfoNode = Node.SelectSingleNode(".//div[contains(@class,'meta')]");

                // divInfoNode can be null here only when this check then returns, so its later use
                // is reached only when it exists.
                HtmlNode tilteNode = divInfoNode?.SelectSingleNode(".//div[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')]");
                if (tilteNode == null) return;
                Video.Title = tilteNode.InnerText.Replace("\r\n", string.Empty);

                // Matching is case-sensitive and "Bande-annonce" is tested first, so a title
                // containing both words is a Trailer.
                if (Video.Title.Contains("Bande-annonce"))
                    Video.Type = VideoType.Trailer;
                else if (Video.Title.Contains("EXTRAIT"))
                    Video.Type = VideoType.Extract;
                else
                    Video.Type = VideoType.Video;
                //check les vues
                HtmlNode viewNode = divInfoNode.SelectSingleNode(".//div[contains(@class,'meta-sub')]");
                if (viewNode == null) return;

                // Line breaks, all whitespace and the word "vues" are stripped: "12 345 vues"
                // becomes "12345", which parses as 12345.
                string views = Regex.Replace(viewNode.InnerText.Replace("\r\n", string.Empty), @"\s+", "").Replace("vues", string.Empty);
                Video.ViewNumber = int.Parse(views);
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }
    }
}
