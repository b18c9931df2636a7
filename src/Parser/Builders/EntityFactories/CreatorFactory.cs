/*
 * Turns a creator node of a series page into a Creator. It builds an absolute link from the node's
 * anchor and reuses the series' existing creator with that link, or creates a new one. It fills
 * first and last names from the name link's text.
 */
using System;
using System.Linq;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories
{
    public class CreatorFactory: FilmEntityBuilder
    {
        private readonly Series _series;

        public CreatorFactory(HtmlNode node, IScriptedMedia film) : base(node, film)
        {
            // Only a Series is accepted here. Any other media, or null, throws
            // ArgumentNullException.
            _series = film as Series ?? throw new ArgumentNullException(nameof(film));
        }

        public Creator Creator { get; private set; }
        public override void Build()
        {
            var linkNode = Node.Element("a");
            if (linkNode == null)
                return;
            var link = "http://www.allocine.fr/" + linkNode.Attributes["href"].Value;


            // A newly created Creator is exposed through the Creator property but is not added to
            // the series' Creators list.
            Creator = _series.Creators.FirstOrDefault(a => a.GetLink() == link) ?? new Creator {Link = link};
            // Without an image inside the anchor, the creator keeps only its link and gets no
            // names.
            if (Node.Element("a").Element("img") == null)
                return;
            var nameLinkNode = Node.Element("p").Element("a");
            if (nameLinkNode == null)
                return;
            var nameNode = nameLinkNode.Element("span") ?? nameLinkNode;
            // Line breaks are removed and the text is split on spaces. A two-word name fills
            // FirstName and LastName, a third word is ignored, and a one-word name sets FirstName
            // only.
            var names = nameNode.InnerText.Trim().Replace("\r\n", string.Empty).Split(' ');
            Creator.FirstName = names[0];
            if (names.Length > 1)
                Creator.LastName = names[1];
        }
    }
}
