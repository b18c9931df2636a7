/*
 * Builds one Actor from a series casting entry laid out as an image link followed by a paragraph
 * holding the person link and a role span. The actor is reused from the series by link or newly
 * created. Its first and last name come from the link text and its role from the text after a
 * colon. Any exception from unexpected markup is logged, leaving the fields set so far.
 */
using System;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;
using System.Linq;

namespace CineBot.Parser.Builders.EntityFactories.Actors
{
    public class SeriesActorFactory : ActorFactory
    {
        private readonly Series _series;

        /// <summary>
        /// Passing anything other than a Series, including null, throws ArgumentNullException.
        /// </summary>
        public SeriesActorFactory (HtmlNode node, IScriptedMedia film) : base (node, film)
        {
            this._series = (film as Series) ?? throw new ArgumentNullException(nameof(film));
        }

        public override void Build ()
        {
            try
            {
                // An entry without a leading link throws here, and the catch below logs it.
                if (this.Node.Element ("a").Element ("img") == null)
                {
                    return;
                }

                var linkNode = this.Node.Element ("p")?.Element ("a");

                if (linkNode == null)
                {
                    return;
                }

                string url = "http://www.allocine.fr/" + linkNode.Attributes ["href"].Value;
                this.Actor = this._series.Actors.FirstOrDefault (a => a.GetLink () == url) ?? new Actor { Link = url };

                if (!this.IsValidatedUrl (url))
                {
                    return;
                }
                this.Actor.Link = url;
                // The name is read from a span inside the link when present, otherwise from the
                // link text itself.
                var personNameNode = linkNode.Element ("span") ?? linkNode;
                // The name is split on single spaces. "Jane Doe" gives FirstName "Jane" and
                // LastName "Doe". A one-word name throws at index 1 and is logged.
                var fullname = personNameNode.InnerText.Trim ()
                    .Split (' ');
                this.Actor.FirstName = fullname[0];
                this.Actor.LastName = fullname[1];

                var allocineRole = this.Node.Element ("p").Elements ("span").ElementAt (0);
                if(allocineRole == null)
                {
                    return;
                }
                // The role is taken from the text after the first colon of the paragraph's first
                // span. A span without a colon throws and is logged.
                var individualAllocineRole = allocineRole.InnerText.Replace ("\r\n", string.Empty).Trim ().Split (':');
                this.Actor.Role = individualAllocineRole[1];
            }
            catch (Exception e)
            {
                Logger.Error (e.ToString ());
            }
        }
    }
}
