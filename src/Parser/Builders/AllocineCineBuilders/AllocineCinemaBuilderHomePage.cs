/*
 * Fills a Cinema from a film's home page HTML after the base builder's own Build has run, adding a
 * chosen photo, the release date with tags keyed on its year, and a showing count. Every setter
 * reads PageResult with XPath and writes into the one _cinema instance, so later steps see what
 * earlier ones stored. Labelled metadata rows are found through GetHomePageInfoHtml, and both
 * press and spectator scores come from GetNote. Most setters catch and log their own exceptions,
 * so one missing block still leaves the other fields filled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaBuilderHomePage : AllocineFilmBuilderHomePage
    {
        /// <summary>
        /// Same instance that was handed to the base constructor; the setters write into it, so the
        /// caller sees the results on the object it passed in.
        /// </summary>
        private readonly Cinema _cinema;

        public AllocineCinemaBuilderHomePage(IWebDriver driver, string url, Cinema cinema)
            : base(driver, url, cinema)
        {
            _cinema = cinema;
        }

        public override void Build()
        {
            // base.Build runs first so PageResult and the fields it fills are ready;
            // SetReleaseDate then reads _cinema.Name for its tag lookup.
            base.Build();
            SetPhoto();
            SetReleaseDate();
            SetSeanceNumber();
        }

        private void SetSeanceNumber()
        {
            try
            {
                Logger.Info("\nset seance number");
                // The null-conditional chain yields null when the span is missing, so the method
                // returns quietly. For a cleaned text "Séances (12)", Split('(', ')') gives
                // "Séances ", "12" and "", and index 1 is "12". Text with no parentheses has no
                // index 1; that exception is logged by the catch below.
                var stringValue = PageResult.SelectSingleNode("//section[@id='content-start']//div[contains(@class,'card-movie-overview')]//a[contains(@class,'button button-inverse')]//span")
                    ?.InnerText.InnerTextCleaner().Split('(', ')')[1];

                if (string.IsNullOrEmpty(stringValue)) return;

                // A non-numeric value between the parentheses makes int.Parse throw, which is
                // logged and leaves SeanceNumber unchanged.
                _cinema.SeanceNumber = int.Parse(stringValue);
            }
            catch (Exception exception)
            {
                Logger.Error($"\nerror seance number {exception}");
            }
        }

        private void SetReleaseDate()
        {
            try
            {
                Logger.Info("\nset release date");
                var releaseDateNode = GetHomePageInfoHtml("Date de sortie")?.FirstOrDefault();
                if (releaseDateNode == null) return;

                // The page shows the date with French month names, so parsing uses fr-FR rather
                // than the machine culture.
                var ci = new CultureInfo("fr-FR");
                var releaseDate = DateTime.Parse(releaseDateNode.InnerText.Replace("\r\n", string.Empty), ci);
                _cinema.ReleaseDate = releaseDate;

                // Tags are fetched by the film name and the release year as a string.
                var tagsByReleasedDate = MongoContext.Instance.ContributionMoviesProviderCollectionFactory
                    .GetTagsByProviders(_cinema.Name, _cinema.ReleaseDate.Year.ToString());

                if (tagsByReleasedDate.Any())
                {
                    // The list is created only when needed, and each tag is added only if it is
                    // not already present, so a rebuilt film gets no duplicate tags.
                    if (_cinema.Tags == null) _cinema.Tags = new List<string>();
                    tagsByReleasedDate.ForEach(tag =>
                    {
                        if (_cinema.Tags.All(a => a != tag))
                        {
                            _cinema.Tags.Add(tag);
                        }
                    });
                }
            }
            catch (Exception exception)
            {
                Logger.Error($"\nerror release date {exception}");
            }
        }

        protected void SetPhoto()
        {
            const string PhotoPattern = "//div[contains(@class,'card-movie')]//figure//a[contains(@class,'thumbnail-container thumbnail-link')]//img";
            var imgNode = PageResult.SelectSingleNode(PhotoPattern);
            if (imgNode == null)
            {
                Logger.Info($"pattern {PhotoPattern} doesn't match");
                return;
            }

            // Captures the digits just before ".jpg"; for a src ending "/12345.jpg" the value
            // group is "12345".
            const string PhotoIdPattern = @"s*.+\/(?<value>[0-9]+).jpg";
            if (Regex.IsMatch(imgNode.Attributes["src"].Value, PhotoIdPattern))
            {
                var photoId = Regex.Match(imgNode.Attributes["src"].Value, PhotoIdPattern).Groups["value"].Value;

                // The id is put back into the same shape of pattern to find the entry in
                // _cinema.Photos whose image carries that id.
                var photoIdPattern = @"s*.+\/(?<value>" + photoId + ").jpg";
                var photo = _cinema.Photos.SingleOrDefault(a => Regex.IsMatch(a.Image, photoIdPattern));
                // When no photo carries the id, Photo keeps its earlier value and the method
                // returns before the final log line.
                if (photo == null)
                        return;

                _cinema.Photo = photo.Image;
            }
            else
            {
                // select classic poster
                var photo = _cinema.Photos.FirstOrDefault(a => a.Image.Contains("affiche.jpg"));
                // With no numeric id in the src, an image named affiche.jpg is preferred.
                if (photo != null)
                {
                    _cinema.Photo = photo.Image;
                }
                else if (_cinema.Photos.Any() && _cinema.Photo.IsNullOrEmpty())
                {
                    // The first photo is used only when no Photo is set yet, so an existing value
                    // is not overwritten.
                    _cinema.Photo = _cinema.Photos.First().Image;
                }
            }

            Logger.Info($"setup photo done");
        }

        protected override void SetName()
        {
            try
            {
                var filmNameNode = PageResult.SelectSingleNode("//main[@id='content-layout']//div[contains(@class,'titlebar-title titlebar-title-lg')]");
                if (filmNameNode == null)
                {
                    return;
                }
                // The whole title is always kept as the first extra name.
                var filmName = filmNameNode.InnerText.Replace("\r\n", string.Empty);
                _cinema.ExtraNames = new List<string>
                {
                    filmName
                };

                // "Alien : Romulus" gives extra names "Alien : Romulus", "Alien" and "Alien
                // Romulus". A title ending in ":" adds only the prefix, and only the first two
                // colon-separated parts are used.
                if (filmName.Contains(":"))
                {
                    var names = filmName.Split(':');
                    _cinema.ExtraNames.Add(names[0].Trim());
                    if (!string.IsNullOrEmpty(names[1]))
                    {
                        _cinema.ExtraNames.Add(names[0].Trim() + " " + names[1].Trim());
                    }
                }

                // Name is assigned last, so if any earlier step throws, the previous Name is kept.
                _cinema.Name = filmName;
            }
            catch (Exception exception)
            {
                Logger.Error($@"****error set name {exception}");
            }
        }


        protected override void SetCategory()
        {
            var categoryNodes = GetHomePageInfoHtml("Genres");
            // A film with a single genre is labelled "Genre" rather than "Genres".
            if (!categoryNodes.Any())
                categoryNodes = GetHomePageInfoHtml("Genre");

            // Categories is replaced only when at least one genre link was found; otherwise its
            // earlier value is kept.
            if (categoryNodes.Count <= 0) return;

            _cinema.Categories = new List<CategoryBase>();
            categoryNodes.ForEach(node =>
            {
                var category = new CategoryBase();

                var linkNode = node.Attributes["href"];
                // A node with no href or no span is skipped without adding a category.
                if (linkNode == null) return;
                category.Link = $"http://www.allocine.fr/{linkNode.Value}";

                var nameNode = node.Element("span");
                if (nameNode == null) return;
                category.Name = nameNode.InnerText.Replace("\r\n", string.Empty).Trim();

                // Categories are de-duplicated by name only.
                if (_cinema.Categories.All(a => a.Name != category.Name))
                {
                    _cinema.Categories.Add(category);
                }
            });
        }

        protected override void SetNationality()
        {
            const string Pattern = "Nationalité";
            // Only the first linked value of the row is kept.
            var countryNode = GetHomePageInfoHtml(Pattern)?.FirstOrDefault();
            if (countryNode == null) return;
            _cinema.Nationality = countryNode.InnerText.Replace("\r\n", string.Empty).Trim();
        }

        protected override void SetPressNote()
        {
            // GetNote returns 0 when no matching rating block exists, so 0 also stands for "no
            // score".
            _cinema.PressNote = GetNote("Presse");
        }

        protected override void SetSpectatorNote()
        {
            _cinema.SpectatorNote = GetNote("Spectateurs");
        }

        protected override void SetSynopsis()
        {
            const string Pattern1 = "//section[@id='content-start']//section//*[@class='synopsis-txt']";
            var nodeSynopsis = PageResult.SelectSingleNode(Pattern1);
            if (nodeSynopsis == null)
            {
                // Pages without a synopsis-txt element are tried with content-txt before giving
                // up.
                const string Pattern2 = "//section[@id='content-start']//section//*[@class='content-txt']";
                nodeSynopsis = PageResult.SelectSingleNode(Pattern2);
                if (nodeSynopsis == null)
                {
                    Logger.Warning($"There is no synopsis is this page {_cinema.Link}");
                    return;
                }
            }

            _cinema.Synopsis = nodeSynopsis.InnerText.Replace("\r\n", string.Empty);
        }

        private double GetNote(string label)
        {
            const string Pattern = "//section[@id='content-start']//div[@class='rating-item']";
            var value = 0.0;
            var noteNodes = PageResult.SelectNodes(Pattern);
            if (noteNodes == null)
            {
                Logger.Info("Error: pattern don't match for GetNote");
                return 0;
            }
            noteNodes.ForEach(node =>
            {
                var linkNode = node.SelectSingleNode(".//a");
                var linkUrl = linkNode?.Attributes["href"];
                if (linkUrl == null) return;
                // The block is picked by its link href containing the lowercased label, so
                // "Presse" matches "presse". If several blocks match, the last one parsed wins.
                if (!linkUrl.Value.Contains(label.ToLower())) return;

                var noteSpan = node.SelectSingleNode(".//span[@class='stareval-note']");
                if (noteSpan == null) return;

                try
                {
                    // "3,5" becomes "3.5", which parses as 3.5 under a culture with a dot decimal.
                    // Under a comma culture such as fr-FR this fails, and the catch retries the
                    // raw "3,5". If both fail, value keeps its previous result (0 or an earlier
                    // match).
                    var stringValue = noteSpan.InnerText.Replace("\r\n", string.Empty).Replace(",", ".");
                    Logger.Info($"\nValue to convert {stringValue} ");
                    value = double.Parse(stringValue);
                }
                catch (Exception)
                {
                    try
                    {
                        var stringValue = noteSpan.InnerText.Replace("\r\n", string.Empty);
                        Logger.Info($"\nValue to convert {stringValue} ");
                        value = double.Parse(stringValue);
                    }
                    catch (Exception exception)
                    {
                        Logger.Error($"\nerror Get Note {exception}");
                    }
                }
            });
            return value;
        }

        private List<HtmlNode> GetHomePageInfoHtml(string label)
        {
            // Callers get an empty list, never null, when the rows are missing.
            var nodes = new List<HtmlNode>();
            const string Pattern = "//div[contains(@class,'card-movie')]//div[contains(@class,'meta')]//div[@class='meta-body']//div[@class='meta-body-item']";

            var filmGenreListNode = PageResult.SelectNodes(Pattern);
            if (filmGenreListNode == null)
            {
                Logger.Info($"Error : pattern {Pattern} doesn't match.");
                return nodes;
            }


            filmGenreListNode.ForEach(categoryNode =>
            {
                var category = categoryNode.SelectSingleNode(".//span[1]");
                if (category == null) return;
                // The first span must equal the label exactly; rows with other labels contribute
                // nothing.
                if (category.InnerText.Replace("\n\r", string.Empty) != label) return;

                // Only anchors with the blue-link class are returned, so a row whose values are
                // plain text yields no nodes.
                var linkNodes = categoryNode.SelectNodes(".//a[contains(@class,'blue-link')]");
                if (linkNodes == null) return;
                nodes.AddRange(linkNodes);
            });
            return nodes;
        }
    }
}
