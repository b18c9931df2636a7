/*
 * Builds a Commentator and a critic from one Disqus comment block. The author is fetched from the
 * bot service by profile link, or created from the link and name if unknown. The critic is found
 * on that author by movie and date, or created; the paragraph text then becomes Comment and
 * SetUpCritics classifies it. Missing nodes stop the build early.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.FilesMapper;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public class CommentatorFromDisqusFactory : CommentatorFactory
    {
        public CommentatorFromDisqusFactory(HtmlNode node, string movieLink)
            : base(node, movieLink)
        {
        }

        public override void Build()
        {
            var link = Node.SelectSingleNode(".//span[contains(@class,'author')]//a");
            if (link == null) return;

            var href = link.Attributes["href"].Value;
            // Reusing the stored commentator lets critics from earlier runs be matched and updated
            // instead of duplicated.
            var commentator = Proxy.GetCommentatorByLink(href);
            if (commentator == null)
            {
                commentator = new Commentator
                {
                    Link = href,
                    FullName = Utility.InnerTextCleaner(link.InnerText)
                };
            }
            Commentator = commentator;

            var photoNode = Node.SelectSingleNode(".//div[contains(@class,'avatar')]//img");
            if (photoNode != null)
                Commentator.Photo = photoNode.Attributes["src"].Value;

            var commentNode = Node.SelectSingleNode(".//div[@class='post-message ']");
            if (commentNode == null) return;

            if (Commentator.Critics == null)
                Commentator.Critics = new List<EntityCritics>();

            // This path starts with ".//", so it searches only this comment block.
            var dateNode = Node.SelectSingleNode(".//span[@class='post-meta']//a[@class='time-ago']");
            if (dateNode == null) return;

            // This expects a French full weekday, day, full month, year and 24-hour time;
            // ParseExact throws on any other text, and nothing here catches it.
            const string format = "dddd d MMMM yyyy HH:mm";
            var date = DateTime.ParseExact(Utility.InnerTextCleaner(dateNode.Attributes["title"].Value),
                format,
                new CultureInfo("fr-FR"));
            // The same movie with the exact same date returns the stored critic, so reprocessing a
            // comment updates that critic.
            Critics = Commentator.Critics.SingleOrDefault(a => a.MovieLink == MovieLink && a.Date == date) ??
                      new EntityCritics {MovieLink = MovieLink, Date = date};

            var paragraphNode = commentNode.SelectSingleNode(".//p");
            if (paragraphNode == null) return;

            Comment = Utility.InnerTextCleaner(paragraphNode.InnerText);

            SetUpCritics();
        }
    }
}
