/*
 * Collects video-on-demand offers from a cinema's VOD page into the cinema's Vods list. Build
 * loads the page, selects each seller block, reads the seller name and the first offer link, and
 * adds a Vod only when no stored entry has the same link. Each block is handled in its own
 * try/catch, so an error in one block is logged and the rest are still read.
 */
using System;
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaVodPartBuilder : GenericBuilder
    {
        private readonly Cinema _cinema;
        private const string Pattern = "//section[@id='content-start']//div[contains(@class,'product-vod-offerbyseller')]";

        public AllocineCinemaVodPartBuilder(IWebDriver driver, string url, Cinema cinema) : base(driver, url)
        {
            _cinema = cinema;
        }

        public override void Build()
        {
            LoadPage();
            HtmlNodeCollection vods = PageResult.SelectNodes(Pattern);
            // With no seller blocks the method returns before Vods is created, so Vods stays as it
            // was, possibly null.
            if (vods == null)
            {
                Logger.Info($"ERROR xpath: pattern {Pattern} no match");
                return;
            }

            // Vods is created lazily and existing entries are kept, so repeated runs add to the
            // list instead of replacing it.
            if (_cinema.Vods == null)
            {
                _cinema.Vods = new System.Collections.Generic.List<Vod>();
            }

            // Inside this lambda, return only ends the current seller block, and the next block is
            // still read.
            vods.ForEach(vodNode =>
            {
                try
                {
                    var providerNode = vodNode.SelectSingleNode(".//span[@class='product-vod-seller-name']");
                    if (providerNode == null)
                    {
                        return;
                    }

                    string provider = providerNode.InnerText.InnerTextCleaner();
                    // A seller whose cleaned name is null or empty is logged and skipped.
                    if (Utility.IsNullOrEmpty(provider))
                    {
                        Logger.Error("Provider name no found");
                        return;
                    }
                    
                    var linkNodes = vodNode.SelectNodes(".//tr//td[@class='product-vod-seller-link']//a");
                    if (linkNodes == null || linkNodes.Any() == false)
                    {
                        return;
                    }
                    // Only the first link in the block is used, even when the seller's table lists
                    // several offers.
                    string vodLink = linkNodes.First().Attributes["href"].Value;
                    if (Utility.IsNullOrEmpty(vodLink) == false)
                    {
                        // Links already present are not added again, so the same offer found on a
                        // later run does not make a duplicate.
                        if (_cinema.Vods.All(a => a.Link != vodLink))
                        {
                            _cinema.Vods.Add(new Vod
                            {
                                Provider = provider,
                                Link = vodLink      
                            });
                        }
                        return;
                    }
                    Logger.Error("vod Link is no found");
                }
                catch (Exception e)
                {
                    Logger.Error(e.ToString());
                }
            });
        }
    }
}
