/*
 * Walks the first two season cards of a series' seasons page. It reads each card's status and date
 * and decides whether to build that season through AllocineSeriesBuilderSeasonPage. A built season
 * is then stamped with the card's status and date. A known season whose episodes all match its
 * actor count, with an announce or premiere status, sets a flag read through ToStopParsing and is
 * not rebuilt. Known scheduled seasons are skipped when their date is missing or more than seven
 * days ahead.
 */
using System;
using System.Globalization;
using System.Linq;
using CineBot.Container;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public class AllocineSeriesBuilderSeasonsPage : AllocineSeriesPartBuilder
    {
        /// <summary>
        /// Set once by any card that meets the stop rule and never reset on this instance.
        /// </summary>
        private bool _toStopParsing;

        public AllocineSeriesBuilderSeasonsPage(IWebDriver driver, string url, Series series) : base(driver, url, series)
        {
        }

        public override void Build()
        {
            LoadPage();
            BuildSeasons();
        }

        private void BuildSeasons()
        {
            try
            {
                // The whole card loop sits inside this try, so an exception on one card ends
                // processing of the remaining card too.
                var seasonNodes = PageResult.SelectNodes("//main//div[contains(@class,'card-season')]");
                if (seasonNodes == null)
                {
                    GenericBuilder.Logger.Error($"Pattern //main//div[contains(@class,'card-season')] does longer match with this page {Url}");
                    return;
                }

                // Only the first two cards in page order are examined.
                seasonNodes.Take(2).ForEach((seasonNode) =>
                {
                    var seasonLinkNode = seasonNode.SelectSingleNode(".//div[contains(@class,'meta')]//h2//a")?.Attributes["href"];
                    if (seasonLinkNode == null)
                    {
                        GenericBuilder.Logger.Error($"Pattern .//div[contains(@class,'meta')]//h2//a does longer match with this page {Url}");
                        return;
                    }

                    var seasonUrl = $"http://www.allocine.fr/{seasonLinkNode.Value}";
                    // Matches the existing season by its full URL. SingleOrDefault yields null for
                    // a season not yet stored.
                    var season = Series.Seasons.SingleOrDefault(a => a.Link == seasonUrl);
                    var filmStatusSeason = BuildSeasonStatus(seasonNode);
                    if (season?.Episodes?.Any() ?? false)
                    {
                        // Applies only when every stored episode has as many actors as the season.
                        // The flag is set and the card is left unbuilt.
                        if ((season.Episodes?.All(a => a.Actors.Count == season.Actors.Count) ?? false) && (filmStatusSeason == FilmStatus.Announce || filmStatusSeason == FilmStatus.Premiere))
                        {
                            GenericBuilder.Logger.Info($"season's status of series {Series.Name}");

                            _toStopParsing = true;
                            return;
                        }
                    }

                    // MinValue marks "no date", both when the node is absent and when parsing
                    // fails.
                    DateTime seasonProductionDate = DateTime.MinValue;
                    var dateNode = seasonNode.SelectSingleNode(".//div[contains(@class,'meta-body')]//*[contains(@class,'item')]//*[contains(@class,'date')]");
                    if (dateNode != null)
                    {
                        try
                        {
                            var possibleFormat = new[] { "dd MMMM yyyy", "d MMMM yyyy" };

                            // Accepts French day-month-year text such as "5 mars 2021" through
                            // either the padded or the unpadded day format.
                            seasonProductionDate = DateTime.ParseExact(dateNode.InnerText.InnerTextCleaner(), possibleFormat,
                                new CultureInfo("fr-FR"), DateTimeStyles.AdjustToUniversal);
                        }
                        catch (Exception e)
                        {
                            GenericBuilder.Logger.Error(e.ToString());
                        }
                    }

                    if (season != null && filmStatusSeason == FilmStatus.Scheduled)
                    {
                        //season premiere date at the next 7days
                        if ((seasonProductionDate - DateTime.Now).Days > 7)
                        {
                            GenericBuilder.Logger.Info("Ignore parsing because productiondate is behond 7 days");
                            return;
                        }

                        if (seasonProductionDate == DateTime.MinValue)
                        {
                            GenericBuilder.Logger.Info("There is not productiondate");
                            return;
                        }
                    }

                    //parse season
                    var seasonPageBuilder = new AllocineSeriesBuilderSeasonPage(Driver, seasonUrl, Series);
                    seasonPageBuilder.Build();

                    // A null here means the season builder produced no season, and status and date
                    // are then left unset.
                    var currentSeason = seasonPageBuilder.GetCurrentSeason();
                    if (currentSeason != null)
                    {
                        currentSeason.Status = filmStatusSeason;
                    }

                    GenericBuilder.Logger.Info("set production date");
                    if (currentSeason != null)
                    {
                        currentSeason.ProductionDate = seasonProductionDate;
                    }
                });

            }
            catch (Exception e)
            {
                GenericBuilder.Logger.Error(e.ToString());
            }
        }

        public bool ToStopParsing()
        {
            return _toStopParsing;
        }

        /// <summary>
        /// Maps the card's label text to a FilmStatus through the resolved status provider. A
        /// missing label gives default(FilmStatus).
        /// </summary>
        private FilmStatus BuildSeasonStatus(HtmlNode node)
        {
            var  statusNode = node.SelectSingleNode(".//*[contains(@class,'meta-body')]//div[contains(@class,'meta-body-info')]//div[contains(@class,'label')]");
            if (statusNode == null)
            {
                GenericBuilder.Logger.Info($"pattern .//*[contains(@class,'meta-body')]//div[contains(@class,'meta-body-info')]//div[contains(@class,'label')] does longer match with this page {Url}");
                return default(FilmStatus);
            }

            return UnityContainerWebParser.GetContainer().Resolve<IFilmStatusProvider>().GetStatus(statusNode.InnerText.InnerTextCleaner().Trim());
        }
    }
}
