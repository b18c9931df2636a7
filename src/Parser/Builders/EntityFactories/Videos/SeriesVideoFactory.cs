/*
 * Builds a Video from a video card node. It reads the thumbnail link, image and duration, then the
 * caption title, and sets the type from that title. Each missing node returns early and leaves the
 * later fields unset. For example, a card without a time element gets no title or type. Errors are
 * logged rather than thrown.
 */
using System;
using Common.SharedObject;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Videos
{
    public class SeriesVideoFactory : VideoFactory
    {
        public SeriesVideoFactory(HtmlNode node) : base(node)
        {
        }

        public override void Build()
        {
            try
            {
                var thumbNode = Node.SelectSingleNode(".//div[contains(@class,'thumbs')]");
                if (thumbNode == null)
                    return;

                var aNode = thumbNode.Element("a");
                
                if (aNode == null)
                    return;

                Video.Link = "http://www.allocine.fr/" + aNode.Attributes["href"].Value;
                
                var imgNode = aNode.Element("img");
                
                if (imgNode == null)
                    return;

                Video.Image = imgNode.Attributes["src"].Value;

                // Trailer Time
                var timeNode = thumbNode.SelectSingleNode(".//div[@class='time-watchPlaylist']//time");

                if(timeNode == null)
                    return;

                // The duration is read as minutes and seconds: "2:35" gives 2 minutes 35 seconds.
                var times = timeNode.InnerText.Replace("\r\n",string.Empty).Split(':');
                var minutes = int.Parse(times[0]);
                var seconds = int.Parse(times[1]);

                Video.Time = new TimeSpan(
                    0,minutes:minutes,
                    seconds: seconds);
                    
                // Title
                var titleNode = Node.Element("figcaption");

                if(titleNode == null)
                    return;

                var spanTitleNode = titleNode.SelectSingleNode(".//div[contains(@class,'titlebar')]//span");

                if(spanTitleNode == null)
                    return;

                Video.Title = spanTitleNode.InnerText.Replace("\r\n",string.Empty);
                
                // The match is case-sensitive. "Bande-annonce" wins over "EXTRAIT" when both
                // appear, and any other title is typed Other.
                if (Video.Title.Contains("Bande-annonce"))
                    Video.Type = VideoType.Trailer;
                else
                    if (Video.Title.Contains("EXTRAIT"))
                        Video.Type = VideoType.Extrait;
                    else
                        Video.Type = VideoType.Other;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }
    }
}
