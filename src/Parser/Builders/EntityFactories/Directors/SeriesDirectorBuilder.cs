using System;
using System.Linq;
using CineBot.Parser.Builders.EntityFactories.Directors;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Directors
{
    /// <summary>
    /// Builds a series director from a credits table row and reuses one already on the series when
    /// the links match.
    /// </summary>
    public class SeriesDirectorBuilder : DirectorBuilder
    {
        #region Ctor

        /// <summary>
        /// Cree une instance de DirectorSeriesFactory
        /// </summary>
        /// <param name="node">la node qui contient la caracteristique</param>
        /// <param name="film">Instance de la class Cinema</param>
        public SeriesDirectorBuilder(HtmlNode node, IScriptedMedia film)
            : base(node, film)
        {
            // A film that is not a Series also lands here as a null-argument error.
            _series = (film as Series) ?? throw new ArgumentNullException(nameof(film));
            if (_series == null)
                throw new InvalidCastException(nameof(film));
        }

        #endregion Ctor

        private readonly Series _series;

        /// <summary>
        /// On construit ici un lien avec le realisateur
        /// </summary>
        public override void Build()
        {
            //prends le lien du realisateur
            HtmlNode hrefNode = Node.Elements("td").ElementAt(2).Element("a");

            if (hrefNode == null)
                return;

            string url = $"http://www.allocine.fr/{hrefNode.Attributes["href"].Value}";

            Director = _series.Directors.FirstOrDefault(a => a.GetLink() == url) ?? new Director { Link = url };

            // A matched or new director is already assigned before validation, so an invalid URL
            // still leaves it set, with no name.
            if (!IsValidatedUrl(url)) return;
            Director.Link = url;

            // The name is split on spaces: the first word is the first name and the others the
            // last, empty for a single word.
            string[] names = hrefNode.InnerText.Trim().Replace("\r\n", string.Empty).Split(' ');
            Director.FirstName = names[0];
            Director.LastName = string.Join(" ", names.Skip(1));
        }
    }
}
