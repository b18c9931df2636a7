/*
 * Fills a Video from a cinema video card: link and image come from the thumbnail figure, title and
 * type from the meta block, and the view count from its subtitle. The steps run in order and stop
 * at the first missing node. Any exception, such as a non-numeric view count, is caught, and the
 * fields set so far are kept.
 */
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class CinemaVideoFactory : VideoFactory
    {
        public CinemaVideoFactory(HtmlNode node)
            : base(node)
        {
        }

        public override void Build()
        {
            try
            {
                var root = Node.SelectSingleNode(".//figure[contains(@class,'thumbnail')]");
                if (root == null) return;

                var figureImageLinkNode = root.SelectSingleNode(".//a[contains(@class,'thumbnail-container')]");
                if (figureImageLinkNode == null) return;

                Video.Link = "http://www.allocine.fr/" + figureImageLinkNode.Attributes["href"].Value;

                var imgNode = figureImageLinkNode.SelectSingleNode(".//img[contains(@class,'thumbnail-img')]");
                if (imgNode == null) return;

                Video.Image = imgNode.Attributes["src"].Value;

                // Only the presence of the count badge is checked; without it the build stops
                // before the title is read.
                var indicatorNode = figureImageLinkNode.SelectSingleNode(".//span[contains(@class,'thumbnail-count')]");

                if (indicatorNode == null) return;

                var controlNode = Node.SelectSingleNode(".//div[contains(@class,'meta')]");
                if (controlNode == null) return;

                var mediaTitleNode = controlNode.SelectSingleNode(".//div[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')]");

                if (mediaTitleNode == null) return;

                Video.Title = mediaTitleNode.InnerText.Replace("\r\n", string.Empty);

                // The type follows the title: one containing 'Bande-annonce' is a trailer, one
                // containing 'EXTRAIT' is a clip, and any other is a movie; the check is
                // case-sensitive.
                if (Video.Title.Contains("Bande-annonce")) Video.Type = Common.SharedObject.VideoType.Trailer;
                else if (Video.Title.Contains("EXTRAIT"))
                    Video.Type = Common.SharedObject.VideoType.ClipVideo;
                else Video.Type = Common.SharedObject.VideoType.Movie;

                var accrochNode = controlNode.SelectSingleNode(".//div[contains(@class,'meta-sub')]");
                if (accrochNode == null) return;

                // All whitespace is removed and then 'vues', so '12 345 vues' becomes '12345' and
                // parses to 12345.
                var viewNumber =
                    System.Text.RegularExpressions.Regex.Replace(accrochNode.InnerText.Replace("\r\n", string.Empty), @"\s+", "").Replace("vues",
                        string.Empty);

                Video.ViewNumber = int.Parse(viewNumber);
            }
            catch (System.Exception ex)
            {
                ex.ToString();
            }
        }
    }
}
