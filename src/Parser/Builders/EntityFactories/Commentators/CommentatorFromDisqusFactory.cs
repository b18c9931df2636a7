/*
 * Builds a commentator and a dated critic from one Disqus comment node on a movie page. The author
 * link identifies the commentator, who is reused from the Mongo store when known. Each critic is
 * keyed by movie link plus posting time, and its opinion is derived from the comment text before
 * SetUpCritics runs. Each missing node ends the build early, leaving the later fields unset.
 */
using System;
using System.Globalization;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Critics;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Commentators
{
    public class CommentatorFromDisqusFactory : CommentatorFactory
    {
        #region CTOR

        public CommentatorFromDisqusFactory(HtmlNode node, string movieLink)
            : base(node, movieLink)
        { }

        #endregion CTOR

        public override void Build()
        {
            // The source host comes from the movie page, not from the author link.
            Uri uri = new Uri(MovieLink);
            HtmlNode aUsername = Node.SelectSingleNode(".//span[contains(@class,'author')]//a");
            if (aUsername == null)
                return;
            string userLink = aUsername.Attributes["href"].Value;
            Commentator =
                MongoContext.Instance.CommentatorCollectionFactory.GetCommentatorByLink(userLink) ??
                new Common.SharedObject.PersonBases.Commentator(uri.Host, Common.SharedObject.PersonBases.CommentLanguage.FR) { Link = userLink, FullName = Utility.InnerTextCleaner(aUsername.InnerText) };

            //check si l'user possede deja une photo
            HtmlNode userPictureNode = Node.SelectSingleNode(".//div[contains(@class,'avatar')]//img");
            // A photo the commentator already has is never replaced.
            if (userPictureNode != null && Utility.IsNullOrEmpty(Commentator.Photo))
            {
                Commentator.Photo = userPictureNode.Attributes["src"].Value;
            }

            //on recupere le commentaire
            HtmlNode commentNode = Node.SelectSingleNode(".//div[@class='post-message ']");
            // The class must equal 'post-message ' exactly, trailing space included.
            if (commentNode == null)
                return;

            // The list must exist before the lookup below and before SetUpCritics adds to it.
            if (Commentator.Critics == null)
            {
                Commentator.Critics = new System.Collections.Generic.List<EntityCritics>();
            }

            HtmlNode timeNode = Node.SelectSingleNode(".//span[@class='post-meta']//a[@class='time-ago']");
            if (timeNode == null)
                return;
            // The title holds the French weekday, day, month name, year and HH:mm. Text in any
            // other form throws, and Build does not catch that.
            DateTime findTime = DateTime.ParseExact(Utility.InnerTextCleaner(timeNode.Attributes["title"].Value), "dddd d MMMM yyyy HH:mm", new CultureInfo("fr-FR"));

            // SingleOrDefault throws if two stored critics share both the movie link and the time.
            Critics = Commentator.Critics.SingleOrDefault(a => a.MovieLink == MovieLink && a.Date == findTime) ?? new EntityCritics { MovieLink = MovieLink, Date = findTime };

            HtmlNode pNode = commentNode.SelectSingleNode(".//p");
            if (pNode == null)
                return;
            Critics.Comment = Utility.InnerTextCleaner(pNode.InnerText);
            Critics.Opinion = Common.FilesMapper.FilesOpinionMapper.Instance.GetOpinion(Critics.Comment);

            SetUpCritics();
        }
    }
}
