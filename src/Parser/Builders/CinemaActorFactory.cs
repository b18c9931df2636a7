/*
 * Fills the inherited Actor from one cast card. The thumbnail figure gives the profile link and
 * the photo, and the meta block gives the full name and the role. Each step returns as soon as a
 * node is missing, so later fields stay unset: a card whose link has no img yields a Link but no
 * name.
 */
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class CinemaActorFactory : ActorFactory
    {
        public CinemaActorFactory(HtmlNode node)
            : base(node)
        {
        }
        public override void Build()
        {
            const string pictureNodePattern = ".//figure[contains(@class,'thumbnail')]";
            var pictureNode = Node.SelectSingleNode(pictureNodePattern);
            if (pictureNode == null) 
            { 
                Logger.Info($"pattern {pictureNodePattern} doesn't match");
                return;
            }
            var linkNode = pictureNode.SelectSingleNode(".//a");
            if (linkNode == null) return;
            // The href is appended to the site root to form an absolute profile link.
            Actor.Link = "http://www.allocine.fr/" + linkNode.Attributes["href"].Value;
            var imageNode = linkNode.Element("img");
            if (imageNode == null) return;
            Actor.Photo = imageNode.Attributes["src"].Value;
            var infosNodePattern = ".//div[contains(@class,'meta')]";
            var infosNode = Node.SelectSingleNode(infosNodePattern);
            if (infosNode == null)
            {
                Logger.Info($"pattern {infosNodePattern} doesn't match");
                return;
            }
            var fullnameNode = infosNode.SelectSingleNode(".//strong[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')]");
            if (fullnameNode == null)
            {
                Logger.Info("pattern .//strong[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')] doesn't match");
                return;
            }
            // Only CR-LF pairs and tabs are removed; spaces around the name are kept.
            Actor.FullName = fullnameNode.InnerText.Replace("\r\n", string.Empty).Replace("\t", string.Empty);
            var roleNode = infosNode.SelectSingleNode(".//div[contains(@class,'meta-sub light')]");
            if (roleNode == null)
            {
                Logger.Info("pattern .//strong[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')] doesn't match");
                return;
            }
            // The text is split on ':' and the part after the first colon is kept: "Rôle : Marc"
            // sets Role to "Marc". Text without a colon leaves Role unset.
            var roles = roleNode.InnerText.Replace("\r\n", string.Empty).Replace("\t", string.Empty).Trim().Split(':');
            if (roles.Length > 1) Actor.Role = roles[1].Trim(); 
        }
    }
}
