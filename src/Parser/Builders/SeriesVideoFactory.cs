using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    /// <summary>
    /// Builds a series video card: link, image, duration, title and type.
    /// </summary>
    public class SeriesVideoFactory : VideoFactory
    {
        public SeriesVideoFactory(HtmlNode node)
            : base(node)
        {
        }

      public override void Build()
        {
            try
            {
                // Select the div container
                var thumbsNode = Node.SelectSingleNode(".//div[contains(@class,'thumbs')]");

                if (thumbsNode == null) return;

                // Select the Thumb Link
                var thumbLinkNode = thumbsNode.Element("a");

                if (thumbLinkNode == null) return;

                Video.Link = "http://www.allocine.fr/" + thumbLinkNode.Attributes["href"].Value;

                // Select the image thumb
                var imgNode = thumbLinkNode.Element("img");

                if (imgNode == null) return;

                // Extract the photo Image
                Video.Image = imgNode.Attributes["src"].Value;

                // Select the time TV container
                var thumbTimeNode = thumbsNode.SelectSingleNode(".//div[@class='time-watchPlaylist']//time");

                if (thumbTimeNode == null) return;

                // Extract the media duration time
                var thumbTimeParts = thumbTimeNode.InnerText.Replace("\r\n", string.Empty).Split(':');

                var thumbMinutes = int.Parse(thumbTimeParts[0]);
                var thumbSeconds = int.Parse(thumbTimeParts[1]);
                // Minutes above 59 are allowed and carry over into hours.
                Video.Time = new System.TimeSpan(0, thumbMinutes, thumbSeconds);


                // Select the figure caption div
                var figureCaptionNode = Node.Element("figcaption");

                if (figureCaptionNode == null) return;

                // Select the media title div
                var mediaTitleNode = figureCaptionNode.SelectSingleNode(".//div[contains(@class,'titlebar')]//span");

                if (mediaTitleNode == null) return;

                // Extract and format the media title in an acceptable format
                Video.Title = mediaTitleNode.InnerText.Replace("\r\n", string.Empty);

                // Identify the media Category : the media type could be a bande-annonce, clip-vidéo or a full video
                if (Video.Title.Contains("Bande-annonce")) Video.Type = Common.SharedObject.VideoType.Trailer;
                else if (Video.Title.Contains("EXTRAIT"))
                    Video.Type = Common.SharedObject.VideoType.ClipVideo;
                else Video.Type = Common.SharedObject.VideoType.Movie;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }
    }
}
