/*
 * Fills a series object from its series home page. It extends the film home-page builder by
 * overriding how name, category, synopsis, nationality and notes are read, and it adds status,
 * production year, format, photo and creators. Most setters query the loaded PageResult with
 * XPath; a missing node is logged and the field is left as it was. Production year, nationality
 * and format all come from one pipe-separated production line, split by position. Creators are
 * looked up, or created as persons, before being linked to the series.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using CineBot.Container;
using CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons;
using Common.Core.Persons.Builders;
using Common.Providers.Persons;
using Common.SharedObject;
using Common.SharedObject.Filmographies;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using Unity;
using EFilm = Common.SharedObject.ESeries.Series;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineSeriesBuilderHomePage : AllocineFilmBuilderHomePage
    {
        /// <summary>
        /// The same object passed to the base constructor, typed as a series so series-only fields
        /// can be set without casting.
        /// </summary>
        public EFilm Series;

        public AllocineSeriesBuilderHomePage(IWebDriver driver, string url, EFilm series) : base(driver, url, series)
        {
            Series = series;
        }

        public override void Build()
        {
            base.Build();

            SetStatus();

            // Stops after the base build when the status is ShutDown. A missing status label keeps
            // the earlier Status, so a stored series already marked as shut down also stops here.
            if (Series.Status == FilmStatus.ShutDown)
                return;

            SetProductionYear();
            SetFomart();
            SetStatus();
            SetPhoto();
            SetCreators();
        }

        /// <summary>
        /// Skips a genre whose cleaned text matches a category name already on the series, so
        /// rebuilding a stored series adds no duplicates. Each new category gets the current time
        /// and a link made by prefixing the site root to the anchor's href.
        /// </summary>
        protected override void SetCategory()
        {
            var nodes =
                PageResult.SelectNodes(
                    "//div[contains(@class,'serie-cover-info')]//div[contains(@class,'meta')]//div[contains(@class,'meta-body')]//div[contains(@class,'serie-genre')]//a");

            if (nodes == null)
            {
                Logger.Error(string.Format("pattern {0} does longer match with series pages",
                    "//div[contains(@class,'serie-cover-info')]//div[contains(@class,'meta')]//div[contains(@class,'meta-body')]//div[contains(@class,'serie-genre')]//a"));
                return;
            }

            nodes.ForEach(cat =>
            {
                var name = cat.Element("div").InnerText.InnerTextCleaner();
                if (Series.Categories.All(a => a.Name != name))
                {
                    Series.Categories.Add(new CategoryBase { Date = DateTime.Now, Name = name, Link = "http://www.allocine.fr/" + cat.Attributes["href"].Value });
                }
            });
        }

        /// <summary>
        /// Keeps the last four-digit run of the first production field, because the greedy ".*"
        /// pushes the named group as far right as it can; "2011 - 2015" gives 2015. With no four
        /// digits the group value is empty and ProductionYear stays unchanged.
        /// </summary>
        protected void SetProductionYear()
        {
            var items = GetSeriesProductionItems();
            if (items == null)
                return;

            var rawProductionYear =
                Regex.Match(items[0].Trim(), ".*(?<year>[0-9]{4})").Groups["year"]?.Value;

            if (!Utility.IsNullOrEmpty(rawProductionYear) && Utility.IsNumeric(rawProductionYear.Trim()))
                Series.ProductionYear = int.Parse(rawProductionYear);
        }

        /// <summary>
        /// Splits the cleaned production line on '|', or returns null when the block is missing.
        /// For "2011 | U.S.A. | 52 min" the fields are year, country and format, read by index 0, 1
        /// and 2 and trimmed by the callers.
        /// </summary>
        private string[] GetSeriesProductionItems()
        {
            var node = PageResult.SelectSingleNode("//div[contains(@class,'serie-production')]");

            if (node == null)
            {
                Logger.Warning(string.Format("pattern {0} does longer match with this page {1}",
                    "//div[contains(@class,'serie-production')]", Url));
                return null;
            }

            var items = node.InnerText.InnerTextCleaner().Split('|');

            if (!items.Any())
            {
                Logger.Warning(string.Format("impossible to found character | in this page {0}", Url));
                return null;
            }

            return items;
        }

        /// <summary>
        /// A line with fewer than two fields leaves Nationality unchanged.
        /// </summary>
        protected override void SetNationality()
        {
            var items = GetSeriesProductionItems();
            if (items != null && items.Length > 1 && !items[1].IsNullOrEmpty())
                Series.Nationality = GetNationality(items[1].Trim());
        }

        /// <summary>
        /// Stores the trimmed third field; shorter lines leave Format unchanged.
        /// </summary>
        private void SetFomart()
        {
            var items = GetSeriesProductionItems();
            if (items != null && items.Length > 2 && !items[2].IsNullOrEmpty())
                Series.Format = items[2].Trim();
        }

        protected override void SetSynopsis()
        {
            var synopsisNode = PageResult.SelectSingleNode("//section[@id='synopsis-details']//div[contains(@class,'content-txt')]");
            if (synopsisNode == null)
            {
                Logger.Info(string.Format("pattern {0} does longer match with this page {1}",
                    "//section[@id='synopsis-details']//div[contains(@class,'content-txt')]", Url));
                return;
            }

            Series.Synopsis = synopsisNode.InnerText.InnerTextCleaner().Trim();
        }

        /// <summary>
        /// Unlike the other setters, a missing title node is not logged.
        /// </summary>
        protected override void SetName()
        {
            var nameNode = PageResult.SelectSingleNode("//div[contains(@class,'serie-cover-info')]//*[contains(@class,'titlebar-title')]");
            if (nameNode != null)
                Series.Name = nameNode.InnerText.InnerTextCleaner().Trim();
        }

        /// <summary>
        /// The IFilmStatusProvider is resolved from the web-parser container on every call and maps
        /// the trimmed label text.
        /// </summary>
        private void SetStatus()
        {
            var statusNode =
                PageResult.SelectSingleNode("//div[contains(@class,'serie-cover-info')]//span[contains(@class,'serie-statut')]//div[contains(@class,'label')]");
            if (statusNode == null)
            {
                Logger.Info(string.Format("pattern {0} does longer match with this page {1}",
                    "//div[contains(@class,'serie-cover-info')]//span[contains(@class,'serie-statut')]//div[contains(@class,'label')]",
                    Url));
                return;
            }

            Series.Status =
                (CineBot.Container.UnityContainerWebParser.GetContainer().Resolve<IFilmStatusProvider>()).GetStatus(statusNode.InnerText.InnerTextCleaner().Trim());
        }

        /// <summary>
        /// XPath positions are 1-based, so index 1 is the press note and 2 the spectator note. A
        /// missing item returns 0, which callers cannot tell apart from an unreadable note.
        /// </summary>
        private double GetNote(int index)
        {
            var rateNodeXpath = $"//div[contains(@class,'rating-holder')]//div[@class='rating-item'][{index}]//span[@class='stareval-note']";
            var rateNode =
                PageResult.SelectSingleNode(rateNodeXpath);
            if (rateNode == null)
            {
                Logger.Info(string.Format("pattern {0} does longer match with this page {1}",
                    rateNodeXpath, Url));
                return 0;
            }

            var rawNote = rateNode.InnerText.InnerTextCleaner().Trim();

            // French culture is used because the page writes decimals with a comma, so "3,8"
            // parses as 3.8; an empty note or a placeholder such as "--" gives 0.
            return double.TryParse(rawNote, NumberStyles.Float, new CultureInfo("fr-FR"), out var note)
                ? note
                : 0.0;
        }

        protected override void SetPressNote()
        {
            Series.PressNote = GetNote(1);
        }

        protected override void SetSpectatorNote()
        {
            Series.SpectatorNote = GetNote(2);
        }

        /// <summary>
        /// Returns the adjective for the first listed country found anywhere in the text, tested in
        /// the order written, so "U.S.A., France" gives "Américaine". Unlisted countries give
        /// "[undefined]".
        /// </summary>
        private static string GetNationality(string tag)
        {
            if (tag.Contains("U.S.A."))
            {
                return "Américaine";
            }
            else if (tag.Contains("France"))
            {
                return "Française";
            }
            else if (tag.Contains("Allemagne"))
            {
                return "Allemande";
            }
            else if (tag.Contains("Espagne"))
            {
                return "Espagnole";
            }
            else if (tag.Contains("Danemark"))
            {
                return "Danoise";
            }
            else if (tag.Contains("Russie"))
            {
                return "Russe";
            }
            else if (tag.Contains("Brésil"))
            {
                return "Brésilienne";
            }
            else if (tag.Contains("Suède"))
            {
                return "Suédoise";
            }
            else if (tag.Contains("Grande-Bretagne"))
            {
                return "Britannique";
            }
            else if (tag.Contains("Israël"))
            {
                return "Israelienne";
            }
            else if (tag.Contains("Norvège"))
            {
                return "Norvégienne";
            }
            else
                return "[undefined]";
        }

        /// <summary>
        /// Uses the Allocine-named ISeriesPhotoParser, built with this builder's logger, on the
        /// shared Driver, which that parser points at the series link. LoadPage runs afterwards,
        /// before SetCreators reads PageResult. An empty result is logged, but Build continues.
        /// </summary>
        private void SetPhoto()
        {
            Series.Photo =
                CineBot.Container.UnityContainerWebParser.GetContainer()
                    .Resolve<ISeriesPhotoParser>(SeriesPhotoParserType.Allocine.ToString(),
                        new ParameterOverride("logger", Logger)).GetPhotoLink(Driver, Series);

            if (Series.Photo.IsNullOrEmpty())
                Logger.Error("Photo isn't added.");

            LoadPage();
        }

        /// <summary>
        /// For each person link in the production block, prefixes the site address, reuses the
        /// stored person with that link or creates one through the Allocine IPersonAdder, and then
        /// records a creator filmography entry. A creator is appended only when no entry has the
        /// same person Id. A person that cannot be created is logged and skipped.
        /// </summary>
        private void SetCreators()
        {
            var creatorNodes =
                PageResult.SelectNodes(
                    "//div[contains(@class,'serie-production')]//a[contains(@class,'link')]");
            if (creatorNodes == null)
            {
                Logger.Warning(string.Format("pattern {0} does longer match with this page {1}",
                    "//div[contains(@class,'serie-production')]//a[contains(@class,'link')]", Url));
                return;
            }

            creatorNodes.ForEach(node =>
            {
                var nodeStringHref = node.Attributes["href"]?.Value;
                if (nodeStringHref.IsNullOrEmpty())
                {
                    Logger.Warning(string.Format("detected user wiht pattern {0} has not href attribute",
                        nodeStringHref));
                    return;
                }

                nodeStringHref = $"{ParsingConsts.AllocineUrl}{nodeStringHref}";
                var fullPerson = Container.Resolve<IPersonsProvider>().GetPersonByLink(nodeStringHref);

                if (fullPerson == null)
                {
                    fullPerson =
                        UnityContainerWebParser.GetContainer()
                            .Resolve<IPersonAdder>(PersonAdderType.Allocine.ToString(),
                                new ParameterOverride("logger", Logger)).AddNewPerson(Driver, nodeStringHref);
                    if (fullPerson == null)
                    {
                        Logger.Error(string.Format("Impossible to create person with link {0}", nodeStringHref));
                        return;
                    }
                }

                Container.Resolve<IFilmographyAdder>().AddSkillFromSeries(fullPerson, Series, FilmographyType.Creator, CastingSkillLabels.Creator);

                // Creators can be null here, so the list is created on first use.
                if (Series.Creators == null)
                    Series.Creators = new List<Creator>();

                if (Series.Creators.All(a => a.Id != fullPerson.Id))
                    Series.Creators.Add(new Creator
                    {
                        Id = fullPerson.Id,
                        Photo = fullPerson.Photo,
                        FullName = fullPerson.FullName
                    });
            });


        }

    }
}
