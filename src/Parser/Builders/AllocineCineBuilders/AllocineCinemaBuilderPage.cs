/*
 * Reads the film links on one listing page and builds each film in its own Chrome session. Build
 * loads the page, SetMoviePagesPack picks the link XPath for PagesRadicalPath, and each link goes
 * through Build(HtmlNode): a URL check, a database lookup or a new Cinema, the RecentlyParsed
 * skip, the subclass's part builder, and then persistence. Subclasses choose the part builder, the
 * skip rule and the value passed to LaunchMultiTask.
 */
using System;
using System.Configuration;
using Common.Datas;
using Common.PageParsers;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.Updaters;
using Common.Updaters.Movies;
using Common.Updaters._Series;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using Unity;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public abstract class AllocineCinemaBuilderPage : GenericBuilder
    {
        private HtmlNodeCollection _moviePagesPack;
        protected string PagesRadicalPath;
        public const string CinemaPagesPattern = "//div[@id='col_content']//div[@class='data_box']//h2//a";

        protected AllocineCinemaBuilderPage(IWebDriver driver, string url, string pagesRadicalPath)
            : base(driver, url)
        {
            PagesRadicalPath = pagesRadicalPath;
        }

        protected abstract int GetNumbersItem();

        protected abstract AllocineCinemaPartConstructorBuilder GetAllocineCinemaPartConstructorBuilder(IWebDriver driver, string url, Cinema cinema);

        protected abstract bool RecentlyParsed(Cinema movie);

        private void SetMoviePagesPack()
        {
            // An unknown radical path gives null and leaves _moviePagesPack unset.
            var pattern = GetPattern();
            if (pattern == null)
                return;

            _moviePagesPack = PageResult.SelectNodes(pattern);
            if (_moviePagesPack == null)
            {
                // A known pattern that matches nothing throws here, which ends Build for this
                // listing page.
                throw new Exception($"SelectNodes return null with this pattern {pattern}");
            }
        }

        public override void Build()
        {
            LoadPage();
            SetMoviePagesPack();

            // Each link node is handed to Build(HtmlNode) through LaunchMultiTask, together with
            // the subclass's GetNumbersItem value.
            _moviePagesPack.LaunchMultiTask(GetNumbersItem(), a =>
            {
                Build(a);
            });
        }

        private void Build(HtmlNode node)
        {
            var hrefAttribute = node.Attributes["href"];

            if (hrefAttribute == null)
                return;

            var url = $"http://www.allocine.fr/{hrefAttribute.Value}";
            if (!IsValidatedUrl(url))
                return;

            Logger.Info($" cinema with url: {url}");

            // A film already stored under this URL is reused, so the part builders fill the stored
            // object; otherwise a new Cinema carries only the link.
            var film = MongoContext.Instance.CinemaFactory.GetCinemaByUrl(url) ?? new Cinema
            {
                Link = url
            };

            if (RecentlyParsed(film))
            {
                return;
            }

            // Each film gets a new ChromeDriver, separate from the listing's Driver, located by
            // the "chrome-driver-location" app setting and disposed at the end of the using block.
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                try
                {
                    driver.Url = url;

                    var filmPartConstructorBuilder = GetAllocineCinemaPartConstructorBuilder(driver, url, film);


                    Logger.Info($" launch constructor builds");
                    filmPartConstructorBuilder.Build();
                }
                catch (Exception exception)
                {
                    Logger.Error($"**** error {exception}");
                }
                finally
                {
                    // Because this is a finally block, the browser is closed and the film is
                    // passed to the "update" updater even when the part build threw, so a partly
                    // filled film is still saved.
                    driver.Close();
                    driver.Quit();
                    Logger.Info("persist in database");
                    Container.Resolve<IMovieUpdater>(EntityUpdaterType.update.ToString()).Update(film);
                }
            }
        }

        private string GetPattern()
        {
            // The four known paths share the same XPath; any other path returns null.
            switch (PagesRadicalPath)
            {
                case "/films/":
                    return "//main[@id='content-layout']//div[contains(@class,'card-entity')]//div[contains(@class,'meta')]//h2//a";

                case "/film/sorties-semaine/":
                    return "//main[@id='content-layout']//div[contains(@class,'card-entity')]//div[contains(@class,'meta')]//h2//a";

                case "/film/aucinema/":
                    return "//main[@id='content-layout']//div[contains(@class,'card-entity')]//div[contains(@class,'meta')]//h2//a";

                case "/film/attendus/":
                   return "//main[@id='content-layout']//div[contains(@class,'card-entity')]//div[contains(@class,'meta')]//h2//a";

                default:
                    return null;
            }
        }
    }
}
