using System;
using System.Linq;
using CineBot.Parser.Builders.EntityFactories.Producers;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using NLog;

namespace CineBot.Parser.Builders.EntityFactories.Producers
{
    /// <summary>
    /// Fills a producer from a series credits table row.
    /// </summary>
    public class SeriesProducerFactory : ProducerFactory
    {
        #region CTOR

        public SeriesProducerFactory(HtmlNode node)
            : base(node)
        { }

        #endregion CTOR

        public override void Build()
        {
            // The name sits in the third cell, or in the fourth when the third is empty; a row
            // with fewer cells throws.
            HtmlNode producerCell;
            //prends le lien du realisateur
            if (Node.Elements("td").ElementAt(2).HasChildNodes)
            {
                producerCell = Node.Elements("td").ElementAt(2);
            }
            else
            {
                producerCell = Node.Elements("td").ElementAt(3);
            }
            //prends lien du producteur
            HtmlNode linkNode = producerCell.Element("a");
            if (linkNode == null) return;

            string url = $"http://www.allocine.fr/{linkNode.Attributes["href"].Value}";
            if (!IsValidatedUrl(url)) return;

            Producer.Link = url;
            // The name is split on single spaces: "Jean Dupont" gives first "Jean" and last
            // "Dupont"; the words after the first make the last name, empty for a one-word name.
            string[] names = linkNode.InnerText.Trim().Replace("\r\n", string.Empty).Split(' ');
            Producer.FirstName = names[0];
            Producer.LastName = string.Join(" ", names.Skip(1));
        }
    }
}
