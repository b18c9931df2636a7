/*
 * Collects trailers from one trailer listing page. Each trailer anchor is paired with its caption
 * title and film name, and the film id in its href is used to look up a stored cinema. Only
 * trailers whose film is stored with a photo are kept in Trailers, and that photo is reused as the
 * video image. Nothing is persisted here; the caller reads Trailers after Build.
 */
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using Common.SharedObject.Cinemas;
using Common.Datas;
using Trailer = Common.SharedObject.Cinemas.Trailer;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaBuilderTopTrailerPage :  GenericBuilder
    {
        private readonly List<Trailer> _trailers;
        public AllocineCinemaBuilderTopTrailerPage(IWebDriver driver, string url)
            : base(driver, url)
        {
            _trailers = new List<Trailer>();
        }

        public List<Trailer> Trailers
        {
            get
            {
                return _trailers;
            }
        }

        public override void Build()
        {
            LoadPage();
            const string Pattern = "//section[contains(@class,'media-meta-list')]//article//figure//a";
            var trailersNode = PageResult.SelectNodes(Pattern);
            if(trailersNode == null)
            {
                return;
            }

            trailersNode.ForEach(baNode =>
            {
                // The date is the time of this build, not a date read from the page.
                var trailer = new Trailer
                {
                    Date = DateTime.Now
                };

                // The caption sits under the anchor's grandparent; entries with no strong film
                // name inside the title are dropped.
                var titleNode = baNode.ParentNode.ParentNode.SelectSingleNode(".//figcaption//h2[contains(@class,'title')]");
                var entityNode = titleNode?.SelectSingleNode(".//strong");
                if (entityNode == null)
                {
                    return;
                }

                trailer.EntityName = entityNode.InnerText.InnerTextCleaner();

                // The film id is read from the HTML-escaped "&amp;cfilm=" part of the href.
                var movieId = Regex.Match("http://www.allocine.fr/" + baNode.Attributes["href"].Value, @"s*.+&amp;cfilm=(?<filmid>\s*.+).html").Groups["filmid"].Value;
                // The Replace doubles the slash after the host, so the lookup finds only cinemas
                // stored under that doubled-slash form of the URL.
                var movieUrl = $"http://www.allocine.fr/film/fichefilm_gen_cfilm={movieId}.html".Replace("www.allocine.fr/", "www.allocine.fr//");

                var movie = MongoContext.Instance.CinemaFactory.GetCinemaByUrl(movieUrl);
                // A trailer is dropped when its film is not stored or has no photo.
                if (movie?.Photo == null)
                {
                    return;
                }

                trailer.EntityLink = movie.Link;
                trailer.Video = new Video
                {
                    Link = "http://www.allocine.fr/" + baNode.Attributes["href"].Value,
                    Title = titleNode.InnerText.InnerTextCleaner(),
                    Image = movie.Photo
                };
                _trailers.Add(trailer);

            });
        }
    }
}
