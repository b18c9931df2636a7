/*
 * Loads one trailer-list page and turns each trailer link into a Trailer tied to a film the
 * service already knows. For each link it reads the title from the caption near the figure and
 * derives the film page URL from the link's film id. It then looks that film up, and skips links
 * that have no title, no known film or no film photo. Results collect in Trailers for the caller
 * to persist.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CineBot.BotService;
using CineBot.Parser;
using Common.SharedObject;
using Common.SharedObject.Cinema;
using Common.SharedObject.Elements;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.ParserLib
{
    public class AllocineCinemaBuilderTopTrailerPage : GenericBuilder
    {

         private  List<Trailer> _trailers;

         public List<Trailer> Trailers
         {
             get { return _trailers; }
         }

         public AllocineCinemaBuilderTopTrailerPage(IWebDriver driver, string url) : base(driver, url)
         {
             _trailers = new List<Trailer>();
         }

         public override void Build()
         {
             LoadPage();
             var trailerPattern = "//section[contains(@class,'media-meta-list')]//article//figure//a";

             if (trailerPattern == null)
                 return;

             var trailerNodes = PageResult.SelectNodes(trailerPattern);

             if (trailerNodes == null)
                 return;

             // Each return inside this lambda skips only the current link, not the rest of the
             // page.
             trailerNodes.ForEach(baNode =>
             {

                 var trailer = new Trailer {Date = DateTime.Now};
                 // The heading is searched from two levels above the anchor, so the markup must
                 // keep the anchor that close to its figcaption.
                 var titleNode = baNode.ParentNode.ParentNode.SelectSingleNode(".//figcaption//h2[contains(@class,'title')]");

                 if (titleNode == null)
                     return;

                 var titleTextNode = titleNode.SelectSingleNode(".//strong");

                 if (titleTextNode == null)
                     return;

                 // The strong text of the heading names the entity, while the full heading text
                 // becomes the video title below.
                 trailer.EntityName = titleTextNode.InnerText.InnerTextCleaner();

                 // The film id is taken after "&amp;cfilm=" up to ".html"; with no match the group
                 // is empty and the lookup URL has no id.
                 var idMatch = Regex.Match("http://www.allocine.fr/" + baNode.Attributes["href"].Value ,@"s*.+&amp;cfilm=(?<filmid>\s*.+).html");
                 // The Replace doubles the slash after the host, and that exact string is what
                 // GetCinemaByUrl receives.
                 var cinemaLink = string.Format("http://www.allocine.fr/film/fichefilm_gen_cfilm={0}.html", idMatch.Groups["filmid"].Value).Replace("www.allocine.fr/", "www.allocine.fr//");

                 var cinema = Proxy.GetCinemaByUrl(cinemaLink);

                 // A film without a photo is skipped because its photo serves as the video's
                 // image.
                 if (cinema == null || cinema.Photo == null)
                     return;

                 trailer.EntityLink = cinema.Link;
                 // The video links to the trailer page itself, while EntityLink points at the
                 // stored film.
                 trailer.Video = new Video
                 {
                     Link = "http://www.allocine.fr/" + baNode.Attributes["href"].Value,
                     Title = titleNode.InnerText.InnerTextCleaner(),
                     Image = cinema.Photo
                 };
                 
                 _trailers.Add(trailer);
             }); 
         }
    }
}
