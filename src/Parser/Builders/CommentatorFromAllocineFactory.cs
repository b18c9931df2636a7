/*
 * Turns one user review node into a commentator and their critic entry for MovieLink. The author
 * link finds a stored commentator or makes a new one. The critic entry for this movie is then
 * reused or created, and the note, opinion, sentence and comment text are written to it. The
 * inherited SetUpCritics runs only when the rating block, the publish date and the description are
 * all found. An earlier return leaves Commentator and Critics set but skips that call.
 */
using System;
using System.Globalization;
using System.Linq;
using Common.SharedObject.Critics;
using Common.FilesMapper;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using Common.SharedObject.PersonBases;
 
namespace CineBot.Parser.Builders
{
    public class CommentatorFromAllocineFactory : CommentatorFactory
    {
        public CommentatorFromAllocineFactory(HtmlNode node, string movieLink)
            : base(node, movieLink)
        {
           }
        public override void  Build()
        {
            var authorNodePattern = ".//div[contains(@class,'reviews-user-infos')]//figure//a";
            var authorNode = Node.SelectSingleNode(authorNodePattern);
            if (authorNode == null) return;

            var authorLink = "http://www.allocine.fr/" + authorNode.Attributes["href"].Value;
            // The name from the link text is only a fallback for new commentators; the meta-title
            // span below overrides it when present.
            Commentator = Proxy.GetCommentatorByLink(authorLink) ?? new Commentator {Link = authorLink, FullName = authorNode.InnerText.InnerTextCleaner()};
            // Critics is set to an empty list only when missing, so a fetched commentator's earlier
            // critics are kept and used below.
            Commentator.Critics = Commentator.Critics ?? new System.Collections.Generic.List<EntityCritics>();
            var authorNamePattern = ".//div[@class='meta-title']//a//span";
            var authorNameNode = Node.SelectSingleNode(authorNamePattern);
            if (authorNameNode != null)
            {
                Commentator.FullName = authorNameNode.InnerText.InnerTextCleaner();
            }
            // Set critics
            Critics = Commentator.Critics.SingleOrDefault(a => a.MovieLink == MovieLink) ?? new EntityCritics {MovieLink = MovieLink};
            var photoNode = authorNode.SelectSingleNode(".//img");
            if (photoNode!=null)
                Commentator.Photo = photoNode.Attributes["src"].Value;
            const string ratingNodePattern = ".//div[@itemprop='reviewRating']";
            var ratingNode = Node.SelectSingleNode(ratingNodePattern);
            if (ratingNode == null) return;
            var noteNode = Node.SelectSingleNode(".//span[contains(@class,'stareval-medium')]//span[@class='stareval-note']");
            // A "?" marks a missing note. A note such as "3,5" is parsed with French culture and
            // gives 3.5.
            if (noteNode != null && !noteNode.InnerText.Contains("?"))
                Critics.Note = double.Parse(noteNode.InnerText.InnerTextCleaner(), new CultureInfo("fr-FR"));
            var critiqueNode = Node.SelectSingleNode(".//span[@class='light']");
            if (critiqueNode != null)
            {
                // The cleaned text is mapped to an opinion and also kept as a sentence, so
                // repeated parsing appends it again to Sentences.
                Critics.Opinion = FilesOpinionMapper.Instance.GetOpinion(critiqueNode.InnerText.InnerTextCleaner());
                if (Critics.Opinion == MovieOpinionEnum.None) Critics.ToString();
                Critics.Sentences.Add(critiqueNode.InnerText.InnerTextCleaner());
            }
            var publishDateNode = Node.SelectSingleNode("//div[@class='rating']//span[contains(text(),'Publié')]");
            if (publishDateNode == null) return;
            var dateString = publishDateNode.InnerText.InnerTextCleaner().Replace("• Publiée le", string.Empty).Trim();
            // The date must be exactly day/month/year, e.g. "05/03/2020"; any other form throws
            // out of Build.
            var date = DateTime.ParseExact(dateString, "dd/MM/yyyy",new CultureInfo("fr-FR"));
            var descriptionNode = ratingNode.SelectSingleNode(".//p[@itemprop='description']");
            if (descriptionNode == null) return;
            Comment = descriptionNode.InnerText.InnerTextCleaner();
            SetUpCritics();
  
        }
        
    }
}
