/*
 * Builds a commentator and their critic from one Allocine user review node. The reviewer link
 * identifies the commentator, who is reused from the Mongo store when known. The critic for the
 * current movie is always rebuilt from the page: grade, opinion, date and comment are filled in
 * before SetUpCritics attaches it. A missing reviewer link ends the build with Commentator left
 * null, and a missing rating block ends it before the critic is filled or attached.
 */
using System;
using System.Globalization;
using System.Linq;
using Common.Datas;
using Common.FilesMapper;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Critics;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using CineBot.Parser.Builders.EntityFactories;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Commentators
{
    public class CommentatorFromAllocineFactory : CommentatorFactory
    {
        #region CTOR

        public CommentatorFromAllocineFactory(HtmlNode node, string movieLink)
            : base(node, movieLink)
        { }

        #endregion CTOR

        /// <summary>
        /// Instancie l'objet en fonction du site retournant les commentaires
        /// </summary>
        public override void Build()
        {
            HtmlNode divNode = Node.SelectSingleNode(".//div[contains(@class,'reviews-user-infos')]//figure//a");
            if (divNode == null)
                return;
            // The href is appended to the site root as it is, and a new commentator's source is
            // the host of that link.
            string link = $"http://www.allocine.fr/{divNode.Attributes["href"].Value}";
            Uri uri = new Uri(link);
            Commentator = MongoContext.Instance.CommentatorCollectionFactory.GetCommentatorByLink(link) ?? new Commentator(uri.Host, Common.SharedObject.PersonBases.CommentLanguage.FR) { Link = link, FullName = Utility.InnerTextCleaner(divNode.InnerText) };
            //on vient recuperer le nom de l'internaute comemntant
            
            HtmlNode houveUserNameNode = Node.SelectSingleNode(".//div[@class='meta-title']//a//span");
            if (houveUserNameNode != null)
            {
                // When present, the meta-title name replaces the avatar link text, also for a
                // commentator loaded from the store.
                Commentator.FullName = Utility.InnerTextCleaner(houveUserNameNode.InnerText);
            }

            // This drops the stored critic of this film, so the lookup below misses and a new critic
            // is created; the critics of other films are kept.
            Commentator.Critics = Commentator.Critics.Where(a => a.MovieLink != MovieLink).ToList();
            Critics = Commentator.Critics.SingleOrDefault(a => a.MovieLink == MovieLink) ?? new EntityCritics { MovieLink = this.MovieLink };

            HtmlNode rateAppreciationNode = Node.SelectSingleNode(".//div[@itemprop='reviewRating']");
            if (rateAppreciationNode == null)
                return;

            // A grade containing "?" is skipped; grades are on a base of 5 and written with a
            // decimal comma.
            HtmlNode noteNode = Node.SelectSingleNode(".//span[@class='stareval-note']");
            if (noteNode != null && !noteNode.InnerText.Contains("?"))
            {
                // With the fr-FR culture, "3,5" parses to 3.5.
                Critics.Note = double.Parse(Utility.InnerTextCleaner(noteNode.InnerText), new CultureInfo("fr-FR"));
                Critics.NoteBase = 5;
            }
            HtmlNode opinionNode = Node.SelectSingleNode(".//span[@class='light']");
            if (opinionNode != null)
            {
                // The raw opinion label is also kept as the first sentence, before SetUpCritics
                // adds the mapped phrases.
                Critics.Opinion = FilesOpinionMapper.Instance.GetOpinion(Utility.InnerTextCleaner(opinionNode.InnerText));
                Critics.Sentences.Add(Utility.InnerTextCleaner(opinionNode.InnerText));
            }
            HtmlNode dateNode = Node.SelectSingleNode(".//span[contains(text(),'Publié')]");
            if (dateNode != null)
            {
                string dateText = Utility.InnerTextCleaner(dateNode.InnerText).Replace("Publiée le", string.Empty).Trim();
                // Removing the "Publiée le" prefix leaves a dd/MM/yyyy date for ParseExact. Any
                // other text left here makes it throw, and Build does not catch that.
                Critics.Date = DateTime.ParseExact(dateText, "dd/MM/yyyy", new CultureInfo("fr-FR"));
            }
            HtmlNode commentNode = rateAppreciationNode.SelectSingleNode(".//p[@itemprop='description']");
            if (commentNode != null)
            {
                // The comment is read inside the rating block. It must be set before SetUpCritics,
                // which matches expressions against it.
                Critics.Comment = Utility.InnerTextCleaner(commentNode.InnerText);
            }
            SetUpCritics();
        }
    }
}
