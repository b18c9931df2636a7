/*
 * Crawls the paged movie listings under one site path. AllocineBuilderPages derives the listing
 * URL from the radical path and reads the page count from the pagination links.
 * AllocineCinemaBuilderPages adds a BatchState whose LastSavedIndex is the next page to fetch; it
 * is prepared by SetBatchStateToModel before crawling and saved to file after every page and again
 * at the end. Each listing page is handed to AllocineCinemaBuilderPage, which does the per-page
 * work.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.Parser;
using CineBot.Parser.Builders.AllocineCineBuilders;
using Evrifen.Service.Utilities;
using OpenQA.Selenium;

namespace CineBot.ParserLib
{
    public abstract class AllocineBuilderPages : GenericBuilder
    {
        protected readonly String RadicalPath;
        /// <summary>
        /// Defaults to 1, so that without pagination links, loops that run while index &lt;
        /// MaxIndexPages visit exactly page index 0.
        /// </summary>
        protected Int32 MaxIndexPages = 1;

        protected AllocineBuilderPages(IWebDriver driver, String url, String radicalPath)
            : base(driver, url)
        {
            RadicalPath = radicalPath;
            // Replaces the url argument, so these builders load page 1 of the listing for
            // RadicalPath.
            Url = string.Format("{0}{1}?page={2}", "http://www.allocine.fr/", RadicalPath, 1);
        }
        public override void Build()
        {
           LoadPage();
        }

        protected virtual void SetMaxIndexPages()
        {
            var pageIndexesPack = PageResult.SelectNodes("//div[@id='main-content']//section[@id='content-start']//div[contains(@class,'pagination-item-holder')]//a");
            if (pageIndexesPack != null)
                MaxIndexPages = Int32.Parse(pageIndexesPack.Last().InnerText.InnerTextCleaner());
        }
    }

    public class AllocineCinemaBuilderPages : AllocineBuilderPages
    {
        /// <summary>
        /// Exclusive upper bound on the page index that the batch loop reaches.
        /// </summary>
        private readonly Int32 _limitPageIndex;

        public AllocineCinemaBuilderPages(IWebDriver driver, String url, String radicalPath, Int32 limitIndex)
            : base(driver, url, radicalPath)
        {
            _limitPageIndex = limitIndex;
        }

        public override void Build()
        {
            base.Build();

            // Prepares BatchState for this path and limit before BuildCinemas reads and advances
            // it.
            SetBatchStateToModel(RadicalPath, _limitPageIndex);

            try
            {
                SetMaxIndexPages();
                BuildCinemas();
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("****error page {0} {1}", BatchState.LastSavedIndex, ex));
            }
            finally
            {
                // The state is saved even when parsing the page count or crawling throws.
                SaveBatchStateToFile(_limitPageIndex);
            }
        }

        private void BuildCinemas()
        {
            // The weekly-releases path always restarts from index 0. The "/film/aucinema/" path
            // restarts only after a finished run: for example, with a limit of 10 and a saved
            // index of 10, this call just saves index 0 and returns, and the next call crawls from
            // page 0.
            if (RadicalPath == "/film/sorties-semaine/")
                BatchState.LastSavedIndex = 0;
            else
            if (RadicalPath == "/film/aucinema/" && BatchState.LastSavedIndex >= _limitPageIndex)
            {
                BatchState.LastSavedIndex = 0;
                SaveBatchStateToFile(_limitPageIndex);
                return;
            }

            // LastSavedIndex moves on after each page, failed ones included, so a page that keeps
            // failing is skipped rather than retried forever.
            while (BatchState.LastSavedIndex < _limitPageIndex)
            {
                try
                {
                    Logger.Info(string.Format("**** page {0}", BatchState.LastSavedIndex));
                    // Pages are fetched from LastSavedIndex up to the limit. MaxIndexPages does
                    // not bound this loop.
                    var url = String.Format("{0}{1}?page={2}", "http://www.allocine.fr/", RadicalPath, BatchState.LastSavedIndex);
                    var builder = new AllocineCinemaBuilderPage(Driver, url, RadicalPath);
                    builder.Build();
                    BatchState.LastSavedIndex++;
                }
                catch (Exception exception)
                {
                    Logger.Error(string.Format("****error page {0} {1}", BatchState.LastSavedIndex, exception));
                    BatchState.LastSavedIndex++;
                }
                finally
                {
                    // Saving after every page keeps the stored index at most one page behind the
                    // work done.
                    SaveBatchStateToFile(_limitPageIndex);
                }
            }
        }

      

        /// <summary>
        /// Gathers cinema URLs from pages 0 to MaxIndexPages - 1 into one set, so a URL listed on
        /// several pages appears once. Only GetCinemaUrls is called on each page builder, not
        /// Build.
        /// </summary>
        private HashSet<string> GetCinemaUrlsInSite()
        {
            HashSet<string>  urls = new HashSet<string>();
            var index = 0;

            // Index moves on after each page, failed ones included, as in the main loop.
            while (index < MaxIndexPages)
            {
                try
                {
                    Logger.Info(String.Format("**** page {0}", index));
                    String url = String.Format("{0}{1}?page={2}", "http://www.allocine.fr/", RadicalPath, index);
                    AllocineCinemaBuilderPage builder = new AllocineCinemaBuilderPage(Driver, url, RadicalPath);

                    urls.UnionWith(builder.GetCinemaUrls());
                    index++;
                }
                catch (Exception exception)
                {
                    Logger.Error(string.Format("****error page {0} {1}", BatchState.LastSavedIndex, exception.ToString()));
                    index++;
                }
            }

            return urls;
        }


    }
}
