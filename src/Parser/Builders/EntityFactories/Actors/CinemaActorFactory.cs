/*
 * Builds one Actor from a cinema casting card. It takes the link from the thumbnail figure and
 * reuses the film's existing actor with that link, or creates one. It then fills the full name and
 * the role from the card's meta block. Each missing node ends the build, leaving whatever fields
 * were already set.
 */
using System;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;
using System.Linq;
using Evrifen.Service.Utilities;

namespace CineBot.Parser.Builders.EntityFactories.Actors
{
    public class CinemaActorFactory : ActorFactory
    {
        private readonly Cinema _cinema;

        /// <summary>
        /// Passing anything other than a Cinema, including null, throws ArgumentNullException.
        /// </summary>
        public CinemaActorFactory (HtmlNode node, IScriptedMedia film) : base (node, film)
        {
            this._cinema = (film as Cinema) ?? throw new ArgumentNullException(nameof(film));
        }

        public override void Build ()
        {
            var figureNode = this.Node.SelectSingleNode (".//figure[contains(@class,'thumbnail')]");
            if (figureNode == null)
            {
                Logger.Info (string.Format ("pattern {0} doesn't match", ".//figure[contains(@class,'thumbnail')]"));
                return;
            }

            var aNode = figureNode.SelectSingleNode (".//a");

            if(aNode == null)
            {
                return;
            }
            // The href is prefixed with the site root so it matches links stored on the film's
            // actors.
            string localActorLink = "http://www.allocine.fr/" + aNode.Attributes ["href"].Value;

            // Actor is set before the image check, so a card without an image still exposes an
            // Actor carrying only its link.
            this.Actor = this._cinema.Actors.FirstOrDefault (a => a.GetLink () == localActorLink) ?? new Actor { Link = localActorLink };

            if(aNode.Element("img") == null)
            {
                return;
            }

            var metaNode = this.Node.SelectSingleNode (".//div[contains(@class,'meta')]");
            if (metaNode == null)
            {
                Logger.Info (string.Format ("pattern {0} doesn't match", ".//div[contains(@class,'meta')]"));
                return;
            }

            var personNameNode = metaNode.SelectSingleNode ($".//strong[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')]");

            if(personNameNode == null)
            {
                Logger.Info (string.Format ("pattern {0} doesn't match", ".//strong[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')]"));
                return;
            }

            // Line breaks and tabs are removed before trimming, so a name split over indented
            // lines becomes one string.
            this.Actor.FullName = personNameNode.InnerText.Replace ("\r\n", string.Empty).Replace ("\t", string.Empty).Trim ();

            var roleNode = metaNode.SelectSingleNode (".//div[contains(@class,'meta-sub light')]");

            if(roleNode == null)
            {
                Logger.Info (string.Format ("pattern {0} doesn't match", ".//div[contains(@class,'meta-sub light')]"));
                return;
            }

            // Only the text after the first colon is kept as the role. For "Rôle : Jean",
            // splitting gives "Rôle " and " Jean", and Role becomes "Jean". Text without a colon
            // leaves Role unset.
            var allocineRole = roleNode.InnerText.Replace ("\r\n", string.Empty).Replace ("\t", string.Empty).Trim ().Split(':');

            if (allocineRole.Length > 1)
            {
                this.Actor.Role = allocineRole[1].Trim();
            }
        }
    }
}
