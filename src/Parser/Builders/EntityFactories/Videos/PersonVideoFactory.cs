/*
 * Builds a video from one thumbnail card on a person's page, reading the image, the duration, then
 * the link and title, in that order. A missing node stops the build there, and parse errors
 * propagate to the caller.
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
    public class PersonVideoFactory : VideoBuilder
    {
        #region CTOR

        public PersonVideoFactory(HtmlNode node)
            : base(node)
        { }

        #endregion CTOR

        /// <summary>
        /// On construit ici les informations liées à la vidéo  
        /// </summary>
        public override void Build()
        {
            HtmlNode divNode = Node.SelectSingleNode(".//figure//*[contains(@class,'thumbnail-container')]");
            // The img must be a direct child of the container.
            HtmlNode imageUrlNode = divNode?.Element("img");
            if (imageUrlNode == null)
                return;

            // The data-src value is preferred when that attribute exists, and src is tried only
            // when it does not. Either value is kept only if it matches UrlPattern.
            if (imageUrlNode.Attributes.Any(a => a.Name == "data-src"))
            {
                var attr = imageUrlNode.Attributes.FirstOrDefault(a => a.Name == "data-src");
                if (attr != null && Regex.IsMatch(attr.Value, Utility.UrlPattern))
                    Video.Image = attr.Value;
            }
            else
            {
                var attr = imageUrlNode.Attributes.FirstOrDefault(a => a.Name == "src");
                if (attr != null && Regex.IsMatch(attr.Value, Utility.UrlPattern))
                    Video.Image = imageUrlNode.Attributes["src"].Value;
            }
            //On recupere les nodes de duree de la video
            HtmlNode detailsNode = divNode.SelectSingleNode(".//span[@class='thumbnail-count']");
            if (detailsNode == null)
                return;

            // Only the first two colon fields are read: "2:35" gives 2 minutes 35 seconds.
            string[] splitDetails = Utility.InnerTextCleaner(detailsNode.InnerText).Split(':');
            int minutes = int.Parse(splitDetails[0]);
            int seconds = int.Parse(splitDetails[1]);
            Video.Time = new TimeSpan(0, minutes, seconds);

            //Node qui contient le titre du film ainsi que le lien qui pointe sur la video
            HtmlNode linkNode = Node.SelectSingleNode(".//div[contains(@class,'meta-title')]//a");
            // The link and title come last, so a missing duration leaves them unset.
            if (linkNode == null)
                return;
            Video.Link = $"http://www.allocine.fr/{linkNode.Attributes["href"].Value}";
            Video.Title = Utility.InnerTextCleaner(linkNode.InnerText);
        }
    }
}
