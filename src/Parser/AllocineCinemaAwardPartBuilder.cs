/*
 * Reads the awards section of a film page into the Cinema passed to the constructor. Build loads
 * the page, selects each award block by XPath, reads the award name and edition number from the
 * block's title, then turns each table row into an AwardForFilmItem with a status, a value and a
 * film reference. Each block and each row runs in its own try/catch, so a failing row is logged
 * and dropped while its sibling rows and the award are still kept. Results are only appended to
 * _cinema.Awards; nothing is persisted here.
 */
using System;
using System.Text.RegularExpressions;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;

using MoreLinq;

namespace CineBot.Parser
{
    public class AllocineCinemaAwardPartBuilder : GenericBuilder
    {
        #region Fields

        /// <summary>
        /// Owned by the caller. Build appends to its Awards collection, so if that collection is
        /// null, every block's Add throws and is only logged.
        /// </summary>
        private readonly Cinema  _cinema;

        /// <summary>
        /// Absolute XPath for award blocks. If nothing matches, Build logs and returns without
        /// touching the cinema.
        /// </summary>
        const string Pattern = "//section[@id='content-start']//section[@class='section']//div[@class='awards mdl']";

        #endregion
        
        #region Contructors

        public AllocineCinemaAwardPartBuilder(IWebDriver driver, String url, Cinema cinema)
            : base(driver, url)
        {
            _cinema = cinema;
        }

        #endregion
        #region Methods

        public override void Build()
        {
            LoadPage();

            HtmlNodeCollection awardNodes = PageResult.SelectNodes(Pattern);

            if (awardNodes == null)
            {
                 Logger.Info(String.Format("ERROR xpath: pattern {0} no match", Pattern));
                return;
            }
           
                // A return inside this lambda only skips the current block, because ForEach goes
                // on to the next one.
                awardNodes.ForEach(awardBlock =>
                {
                    try
                    {
                       string pattern = ".//a[contains(@class,'card-awards-link')]";
                        var awardNode = awardBlock.SelectSingleNode(pattern);
                        if (awardNode == null)
                        {
                            Logger.Info(String.Format(": pattern {0} no match", pattern));
                            return;
                        }
                   
                        var award = new AwardForFilm();

                        var titleNode = awardNode.SelectSingleNode(".//div[contains(@class,'meta')]//div[@class='meta-title']");
                        if (titleNode != null)
                        {
                            // Name drops the "(Edition N)" part, and the second regex captures the
                            // text after "Edition" up to its last digit. For example, "Festival de
                            // Cannes (Edition 71)" gives the name "Festival de Cannes" (still
                            // followed by the space that was before the parenthesis), and the
                            // capture "71" gives EditionNumber 71.
                            award.Name = Regex.Replace(titleNode.InnerText.InnerTextCleaner(), @"\(Edition .*[0-9]+\)", string.Empty);
                            var value = Regex.Match(titleNode.InnerText.InnerTextCleaner(), @"Edition (?<value>.*[0-9]+)").Groups["value"].Value;

                            // When there is no "Edition" text, the capture is empty and
                            // EditionNumber keeps its default.
                            if (!string.IsNullOrEmpty(value))
                                award.EditionNumber = Int32.Parse(value);
                        }

                        // Rows are searched from awardBlock, not from the link node. A block with
                        // no rows returns before the Add at the end, so that award is never
                        // stored.
                        var elementRows = awardBlock.SelectNodes(".//div[@class='table-award-row']");
                        if (elementRows == null)
                            return;

                        elementRows.ForEach(trNode =>
                        {
                            try
                            {
                                // The status text "Nommé" maps to Nominated, and any other text,
                                // including empty text, maps to Won. If the status div is missing,
                                // the dereference throws, and the row is logged and skipped.
                                var awardItem = new AwardForFilmItem()
                                {
                                    Status = trNode.SelectSingleNode(".//div[@class='table-awards-status']").InnerText.InnerTextCleaner() == "Nommé" ? AwardType.Nominated : AwardType.Won

                                };

                                var personNode = trNode.SelectSingleNode(".//div[@class='table-awards-person']");

                                if (personNode != null)
                                {
                                    // The first item div gives the row's value. When a second item
                                    // exists, it holds the film anchor. With only one item, the
                                    // same text also becomes the film name, with the bare site
                                    // root as its Link.
                                    var divOne = personNode.SelectNodes(".//div[@class='item']")[0];

                                    awardItem.Value = divOne.InnerText.InnerTextCleaner();

                                    var nodes = personNode.SelectNodes(".//div[@class='item']");

                                    if (nodes.Count > 1)
                                    {
                                        var divTwo = nodes[1];

                                        // These returns leave the lambda before award.Items.Add. A
                                        // second item with no anchor therefore drops the whole
                                        // row.
                                        if (divTwo == null)
                                            return;

                                        var film = divTwo.SelectSingleNode(".//a");

                                        if (film == null)
                                            return;

                                        // Link is the site root string followed by the href
                                        // exactly as it appears, and FullName is the anchor text.
                                        awardItem.Film = new PersonBase()
                                        {
                                            Link = "http://www.allocine.fr/" + film.Attributes["href"].Value,
                                            FullName = film.InnerText.InnerTextCleaner()
                                        };
                                    }
                                    else
                                    {
                                        awardItem.Film = new PersonBase()
                                        {
                                            Link = "http://www.allocine.fr/",
                                            FullName = nodes[0].InnerText.InnerTextCleaner()
                                        };
                                    }
                                }

                                // This line is also reached when personNode is missing, so such a
                                // row carries only its status.
                                award.Items.Add(awardItem);
                            }
                            catch (Exception exception)
                            {
                                Logger.Error(String.Format("Eroor: {0}", exception.ToString()));
                            }
                        });

                        // This runs after all rows were tried. The award is kept even if every row
                        // failed and Items is empty.
                        _cinema.Awards.Add(award);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(String.Format("Error : {0}", e.ToString()));
                    }
                });
        }

        #endregion
    }
}
