/*
 * Walks the numbered listing pages of one section and builds each page with a film-page builder
 * chosen by RadicalPath. For "/films/" the start page is read from IBeginIndexBuilder and written
 * back after the loop so the next run resumes there; other sections start at page 0. A failing
 * page is logged and the loop moves on.
 */
using System;
using CineBot.Container;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaBuilderPages : AllocineBuilderPages
    {
        public AllocineCinemaBuilderPages(IWebDriver driver, string url, string radicalPath)
            : base(driver, url, radicalPath)
        {
        }

        public override void Build()
        {
            base.Build();
            SetMaxIndexPages();
            BuildCinemas();
        }

        private void BuildCinemas()
        {
            var beginIndexBuilder = UnityContainerWebParser.GetContainer().Resolve<IBeginIndexBuilder>();

            var indexBegin = RadicalPath == "/films/" ? beginIndexBuilder.GetIndex() : 0;

            for (var i = indexBegin; i < GetMaxIndexPages(); i++)
            {
                try
                {
                    Logger.Info($"**** page {i}");
                    var pageUrl = $"http://www.allocine.fr/{RadicalPath}?page={i}";
                    GetBuilderPage(Driver, pageUrl, RadicalPath).Build();
                }
                catch (Exception exception)
                {
                    Logger.Error(exception.ToString());
                }
                // indexBegin moves up once per page. With a stored start of 40 and a maximum of
                // 50, pages 40 to 49 are built and 50 is stored. If the start is at or past the
                // maximum, nothing runs and the same index is written back.
                indexBegin++;
            }

            if (RadicalPath == "/films/")
                beginIndexBuilder.UpdateIndex(indexBegin);
        }

        private int GetMaxIndexPages()
        {
            // "/film/aucinema/" is capped at pages 0 to 4; other sections use MaxIndexPages, which
            // Build sets through SetMaxIndexPages before this is called.
            return RadicalPath == "/film/aucinema/" ? 5 : MaxIndexPages;
        }

        private AllocineCinemaBuilderPage GetBuilderPage(IWebDriver driver, string url, string radicalPath)
        {
            if (RadicalPath == "/films/")
            {
                // "/films/" pages use the builder that skips recently parsed films; every other
                // section rebuilds its films with showings.
                return new AllocineCinemaWithoutSeancesBuilderPage(driver, url, radicalPath);
            }
            return new AllocineCinemaWithSeancesBuilderPage(driver, url, radicalPath);
        }
    }
}
