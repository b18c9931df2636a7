/*
 * Fills a Cinema object from a film's home page: after the base class's Build, it sets the photo,
 * release date and showing count, and overrides the base setters for name, categories,
 * nationality, notes and synopsis. Page values are read from PageResult with XPath queries and
 * written straight onto the shared Cinema. GetHomePageInfoHtml finds the link nodes under a
 * labelled info line and feeds release date, categories and nationality, while GetNote serves both
 * ratings. Most setters leave a field unchanged when their node is missing, and several catch and
 * log their own exceptions.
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

namespace CineBot.Parser.Builders.AllocineCineBuilder
{
    public class AllocineCinemaBuilderHomePage : AllocineFilmBuilderHomePage
    {
        /// <summary>
        /// The same Cinema handed to the base constructor; every setter here writes into it in
        /// place, so the caller sees the results through its own reference.
        /// </summary>
        private readonly Cinema _cinema;

        public AllocineCinemaBuilderHomePage(IWebDriver driver, string url, Cinema cinema) : base(driver, url, cinema)
        {
            _cinema = cinema;
        }

        public override void Build()
        {
            // Runs before the three setters below, so SetPhoto searches whatever Photos holds once
            // the base build is done.
            base.Build();

            SetPhoto();
            SetReleaseDate();
            SetSeanceNumber();
        }

        /// <summary>
        /// Reads the count in parentheses on the overview card's inverse button: text "Séances
        /// (12)" splits on both brackets into "Séances ", "12" and "", and item 1 is parsed. Text
        /// without a bracket makes the index throw, and non-numeric text makes int.Parse throw;
        /// both are caught and logged, leaving SeanceNumber unchanged.
        /// </summary>
        private void SetSeanceNumber()
        {
            try
            {
                Logger.Info("\nset seance number");
                var seanceNumberNode =
                    PageResult.SelectSingleNode(
                        "//section[@id='content-start']//div[contains(@class,'card-movie-overview')]//a[contains(@class,'button button-inverse')]//span");

                var seanceNumber = seanceNumberNode?.InnerText.InnerTextCleaner().Split('(', ')')[1];

                if (string.IsNullOrEmpty(seanceNumber))
                    return;

                _cinema.SeanceNumber = int.Parse(seanceNumber);
            }
            catch (Exception exception)
            {
                Logger.Error($"\nerror seance number {exception}");
            }
        }

        /// <summary>
        /// Parses the first link under the "Date de sortie" line with French culture, e.g. "12 mars
        /// 2020", then merges the tags returned for the cinema name and release year. ReleaseDate
        /// is set before the tag lookup, so a failing lookup still keeps the date.
        /// </summary>
        private void SetReleaseDate()
        {
            try
            {
                Logger.Info("\nset release date");
                var nodes = GetHomePageInfoHtml("Date de sortie");

                var node = nodes != null ? nodes.FirstOrDefault() : null;

                if (node == null)
                    return;

                var cultureInfo = new CultureInfo("fr-FR");
                var date = DateTime.Parse(node.InnerText.Replace("\r\n", string.Empty), cultureInfo);

                _cinema.ReleaseDate = date;

                var tags = MongoContext.Instance.ContributionMoviesProviderCollectionFactory.GetTagsByProviders(_cinema.Name,
                    _cinema.ReleaseDate.Year.ToString());

                // A tag is added only when absent, so repeats among the returned tags and tags
                // already present are both skipped; Tags is created only when there is something
                // to add.
                if (tags.Any())
                {
                    if (_cinema.Tags == null)
                        _cinema.Tags = new List<string>();

                    tags.ForEach(tag =>
                    {
                        if (_cinema.Tags.All(a => a != tag))
                            _cinema.Tags.Add(tag);
                    });
                }
            }
            catch (Exception exception)
            {
                Logger.Error($"\nerror release date {exception}");
            }
        }

        /// <summary>
        /// Takes the numeric id before ".jpg" in the card thumbnail's src, e.g. ".../12345.jpg"
        /// gives "12345", then rebuilds the pattern around that id to pick the matching entry in
        /// Photos. Unlike the other setters it has no try block, so an exception here propagates
        /// out of Build.
        /// </summary>
        protected void SetPhoto()
        {
            var photoNodePattern = "//div[contains(@class,'card-movie')]//figure//a[contains(@class,'thumbnail-container thumbnail-link')]//img";
            var photoNode = PageResult.SelectSingleNode(photoNodePattern);

            if (photoNode == null)
            {
                Logger.Info($"pattern {photoNodePattern} doesn't match");
                return;
            }

            var photoIdPattern = "s*.+\\/(?<value>[0-9]+).jpg";

            // A missing src, or one without a numeric .jpg name, leaves Photo unchanged.
            if (photoNode.Attributes["src"] == null || !Regex.IsMatch(photoNode.Attributes["src"].Value, photoIdPattern))
                return;

            var thumnailId = Regex.Match(photoNode.Attributes["src"].Value, photoIdPattern).Groups["value"].Value;

            photoIdPattern = $"s*.+\\/(?<value>{thumnailId}).jpg";

            // The first photo matching the id is used; with no Photos there is none.
            var photo =
                _cinema.Photos?.FirstOrDefault(a => Regex.IsMatch(a.Image, photoIdPattern));

            if (photo == null)
                return;

            _cinema.Photo = photo.Image;

            Logger.Info("setup photo done");
        }

        /// <summary>
        /// Stores the title and its variants in ExtraNames, replacing any earlier list. "Alien : Le
        /// retour" gives the full title, "Alien" and "Alien Le retour"; only the first two
        /// colon-separated parts are used, and an empty part after the colon adds no joined form.
        /// Errors are logged, not thrown.
        /// </summary>
        protected override void SetName()
        {
            try
            {
                var nameNode =
                    PageResult.SelectSingleNode(
                        "//main[@id='content-layout']//div[contains(@class,'titlebar-title titlebar-title-lg')]");

                if (nameNode == null)
                    return;

                var name = nameNode.InnerText.Replace("\r\n", string.Empty);
                _cinema.ExtraNames = new List<string>() {name};

                if (name.Contains(":"))
                {
                    var names = name.Split(':');
                    _cinema.ExtraNames.Add(names[0].Trim());

                    if (!string.IsNullOrEmpty(names[1]))
                        _cinema.ExtraNames.Add((names[0].Trim() + " " + names[1].Trim()));
                }

                _cinema.Name = name;
            }
            catch (Exception exception)
            {
                Logger.Error($"****error set name {exception}");
            }
        }

        /// <summary>
        /// Tries the plural label first, then the singular. Categories is replaced only when links
        /// are found; a link without an href or a span child is skipped, and a name already in the
        /// list is not added twice. Link is the site root with the href value appended.
        /// </summary>
        protected override void SetCategory()
        {
            var categoryNodes = GetHomePageInfoHtml("Genres");

            if (!categoryNodes.Any())
                categoryNodes = GetHomePageInfoHtml("Genre");

            if (categoryNodes.Count > 0)
            {
                _cinema.Categories = new List<CategoryBase>();

                categoryNodes.ForEach(node =>
                {
                    var category = new CategoryBase();

                    var attribute = node.Attributes["href"];

                    if (attribute == null)
                        return;

                    category.Link = "http://www.allocine.fr/" + attribute.Value;

                    var span = node.Element("span");

                    if (span == null)
                        return;

                    category.Name = span.InnerText.Replace("\r\n", string.Empty).Trim();

                    if (_cinema.Categories.All(a => a.Name != category.Name))
                        _cinema.Categories.Add(category);
                });
            }
        }

        /// <summary>
        /// Only the first link's text is kept when several nationalities are listed.
        /// </summary>
        protected override void SetNationality()
        {
            var nationalitieNodes = GetHomePageInfoHtml("Nationalité");

            if (nationalitieNodes == null)
                return;

            var node = nationalitieNodes.FirstOrDefault();

            if (node == null)
                return;

            _cinema.Nationality = node.InnerText.Replace("\r\n", string.Empty).Trim();
        }

        protected override void SetPressNote()
        {
            _cinema.PressNote = GetNote("Presse");
        }

        protected override void SetSpectatorNote()
        {
            _cinema.SpectatorNote = GetNote("Spectateurs");
        }

        protected override void SetSynopsis()
        {
            var synopsisNode =
                PageResult.SelectSingleNode("//section[@id='content-start']//section//div[@class='ovw-synopsis-txt']");

            if (synopsisNode == null)
                return;

            _cinema.Synopsis = synopsisNode.InnerText.Replace("\r\n", string.Empty);
        }

        /// <summary>
        /// Returns the rating from the rating item whose link href contains the lower-case label,
        /// e.g. "presse", or 0 when none matches or parsing fails. If several items match, the last
        /// one that parses wins, since note is overwritten each time.
        /// </summary>
        private double GetNote(string label)
        {
            var note = 0D;

            var nodes = PageResult.SelectNodes(
                "//section[@id='content-start']//div[@class='rating-item']");

            if (nodes == null)
            {
                Logger.Info("Error: pattern don't match for GetNote");
                return 0;
            }

            nodes.ForEach(node =>
            {
                var link = node.SelectSingleNode(".//a");

                if (link?.Attributes["href"] == null)
                    return;

                if (!link.Attributes["href"].Value.Contains(label.ToLower()))
                    return;

                var noteNode = node.SelectSingleNode(".//span[@class='stareval-note']");

                if (noteNode == null)
                    return;

                // First tries with the comma turned into a dot; if that parse throws under the
                // current culture, it retries the raw text, which suits cultures using a comma
                // decimal separator.
                try
                {
                    var value = noteNode.InnerText.Replace("\r\n", string.Empty).Replace(",", ".");
                    Logger.Info($"\nValue to convert {value} ");
                    note = double.Parse(value);
                }
                catch (Exception)
                {
                    try
                    {
                        var value = noteNode.InnerText.Replace("\r\n", string.Empty);
                        Logger.Info($"\nValue to convert {value} ");
                        note = double.Parse(value);
                    }
                    catch (Exception exception)
                    {
                        Logger.Error($"\nerror Get Note {exception}");
                    }
                }
            });

            return note;
        }

        /// <summary>
        /// Collects the blue-link anchors of every info line whose first span equals label exactly,
        /// e.g. "Genres" or "Nationalité". It always returns a list, empty when nothing matches, so
        /// callers can test Count or Any without a null check.
        /// </summary>
        private List<HtmlNode> GetHomePageInfoHtml(string label)
        {
            var nodes = new List<HtmlNode>();

            var categoryNodes = PageResult.SelectNodes(
                "//div[contains(@class,'card-movie')]//div[contains(@class,'meta')]//div[@class='meta-body']//div[@class='meta-body-item']");

            if (categoryNodes == null)
            {
                Logger.Info("Error : pattern //div[contains(@class,'card-movie')]//div[contains(@class,'meta')]//div[@class='meta-body']//div[@class='meta-body-item'] doesn't match.");

                return nodes;
            }

            categoryNodes.ForEach(categoryNode =>
            {
                var genre = categoryNode.SelectSingleNode(".//span[1]");

                if (genre == null)
                    return;

                // Line breaks and surrounding whitespace are cleaned before the label is compared.
                var key = genre.InnerText.InnerTextCleaner();

                if (key != label)
                    return;

                var categoryLinkNodes = categoryNode.SelectNodes(".//a[contains(@class,'blue-link')]");

                if (categoryLinkNodes == null)
                    return;

                nodes.AddRange(categoryLinkNodes);
            });

            return nodes;
        }
    }
}
