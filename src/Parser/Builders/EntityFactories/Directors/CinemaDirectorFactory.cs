/*
 * Builds a Director from one person card on a movie's cast page, reusing the director already on
 * the Cinema when the links match. The found or new object is exposed only through Director; it is
 * not added to the Cinema here.
 */
using System;
using System.Linq;
using CineBot.Parser.Builders.EntityFactories.Directors;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Directors
{
    public class CinemaDirectorFactory : DirectorBuilder
    {
        #region Ctor

        /// <summary>
        /// Cree une instance de CinemaDirectorFactory
        /// </summary>
        /// <param name="node">la node qui contient la caracteristique</param>
        /// <param name="film">Instance de la class Cinema</param>
        public CinemaDirectorFactory(HtmlNode node, IScriptedMedia film)
            : base(node, film)
        {
            // A null film and a film that is not a Cinema both end here with
            // ArgumentNullException.
            _cinema = (film as Cinema) ?? throw new ArgumentNullException(nameof(film));
            if (_cinema == null)
                throw new InvalidCastException(nameof(film));
        }

        #endregion Ctor

        private readonly Cinema _cinema;

        public override void Build()
        {
            HtmlNode figureNode = Node.SelectSingleNode(".//figure[contains(@class,'thumbnail')]");
            HtmlNode hrefNode = figureNode?.SelectSingleNode(".//a");
            if (hrefNode == null)
                return;
            string link = "http://www.allocine.fr/" + hrefNode.Attributes["href"].Value;

            
            // The link is compared with the site prefix already added, so a stored director
            // matches only if GetLink returns that full form.
            Director = _cinema.Directors.FirstOrDefault(a => a.GetLink() == link) ?? new Director { Link = link };

            //prends l'image
            if (hrefNode.Element("img") == null)
                return;

            // The name is read from this card's own meta block.
            HtmlNode creatorNode = Node.SelectSingleNode(".//div[contains(@class,'meta')]")?.SelectSingleNode(".//strong[contains(@class,'meta-title')]//a[contains(@class,'meta-title-link')]");
            // Without the image or the meta link, Director keeps only its link, or its stored name
            // when it was reused.
            if (creatorNode == null)
                return;
            // ReSharper disable once PossibleNullReferenceException
            Director.FullName = creatorNode.InnerText.Replace("\r\n", string.Empty).Trim();
        }
    }
}
