/*
 * Fills the inherited Actor from a cast entry. The img inside the first link gives the photo. The
 * link in the first paragraph gives the profile URL and the first and last names, and the
 * paragraph's first span gives the role. Any exception is logged, and fields set before it stay in
 * place.
 */
using System;
using System.Linq;
using Common.SharedObject.ESeries;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class SeriesActorFactory : ActorFactory
    {
        public SeriesActorFactory(HtmlNode node)
            : base(node)
        {
        }
        public override void Build()
        {
            try
            {
                var picture = Node.Element("a").Element("img");
                if (picture == null) return;
                // actor pictures
                Actor.Photo = picture.Attributes["src"].Value;
                var parent = Node.Element("p");
                if (parent == null) return;
                var actorInfo = parent.Element("a");
                if (actorInfo == null) return;
                var actorLink = "http://www.allocine.fr/" + actorInfo.Attributes["href"].Value;
                if (!IsValidatedUrl(actorLink)) return;
                Actor.Link = actorLink;
                var actualInfo = actorInfo.Element("span") ?? actorInfo;
                // The name is split on single spaces and the first two words are used: "Anna Roy"
                // gives FirstName "Anna" and LastName "Roy".
                var fullName = actualInfo.InnerText.Trim().Split(' ');
                Actor.FirstName = fullName[0];
                Actor.LastName = fullName[1];
                var roleNode = parent.Elements("span").ElementAt(0);
                if (roleNode == null) return;
                var roleText = roleNode.InnerText;
                // The role is the part after the first colon, left untrimmed: "Rôle : Marc" gives
                // " Marc".
                var roleParts = roleText.Replace("\r\n", string.Empty).Trim().Split(new[] { ':' });
                Actor.Role = roleParts[1];
            }
            catch (Exception ex)
            {

                Logger.Error(ex.ToString());
                
            }
        }
    }
}
