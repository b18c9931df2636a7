using System;
using System.Linq;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Directors
{
    /// <summary>
    /// Builds a Director from a table row, reusing one the series already lists with the same link
    /// so directors are not duplicated.
    /// </summary>
    public class SeriesDirectorFactory : DirectorFactory
    {
        private readonly Series _series;

        public SeriesDirectorFactory(HtmlNode node, IScriptedMedia film) : base(node, film)
        {
            // A film that is null or not a Series throws ArgumentNullException here, so the cast
            // check below is never reached.
            _series = film as Series ??
                      throw new ArgumentNullException(nameof(film));

            if (_series == null)
                throw new InvalidCastException(nameof(film));
        }

        public override void Build()
        {
            // The link is read from the third cell of the row; a row with fewer than three cells
            // throws.
            var aNode = Node
                .Elements("td")
                .ElementAt(2)
                .Element("a");

            if(aNode == null)
                return;

            var link = "http://www.allocine.fr/" + aNode.Attributes["href"].Value;

            // Director is set before the URL check, so callers get a Director carrying the link
            // even when the check rejects it.
            Director = _series.Directors.FirstOrDefault(a => a.GetLink() == link) ?? new Director
            {
                Link = link
            };

            if (!IsValidatedUrl(link))
                return;

            Director.Link = link;

            // The name is split on spaces: "Jean Dupont" gives first name Jean and last name
            // Dupont. The words past the first make the last name, empty for a single word.
            var names = aNode.InnerText.Trim().Replace("\r\n",string.Empty).Split(' ');
            Director.FirstName = names[0];
            Director.LastName = string.Join(" ", names.Skip(1));

        }
    }
}
