using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    /// <summary>
    /// Walks the alphabetical people index letter by letter, page by page.
    /// </summary>
    public class AllocinePersonBuilderPages : GenericBuilder
    {
        public AllocinePersonBuilderPages(IWebDriver driver, string url)
            : base(driver, url)
        {
        }
        public override void Build()
        {
             LoadPage();

            var aphabetList = new List<string>(){"A", "B" ,"C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
            aphabetList.Select((o, i) => new { index = i, letter = o })
                .ForEach(item =>
            {
                // The two settings let a run resume: letters before "person-page-alphabet" are
                // skipped. If the setting is not a letter, FindIndex returns -1 and no letter is
                // skipped.
                var commingNextPersonAlphabet = ConfigurationManager.AppSettings["person-page-alphabet"];
                var startLetterIndex = aphabetList.FindIndex(a => a == commingNextPersonAlphabet);
                if (item.index < startLetterIndex) return; // get passed case

                // "person-page-index" applies to the "person-page-alphabet" letter only; the other
                // letters start at page 1. For that letter a missing or non-numeric setting makes
                // int.Parse throw.
                var i = item.letter == commingNextPersonAlphabet ? int.Parse(ConfigurationManager.AppSettings["person-page-index"]) : 1;
                // Goes up to page 499 at most; a page that lists nobody ends this letter and the
                // next letter goes on.
                for (; i < 500; i++)
                {
                    var url = String.Format("{0}/alphabetique-{1}/?page={2}", "http://www.allocine.fr//personne/toutes/", item.letter, i);
                    var pageBuilder = new AllocinePersonBuilderPage(Driver, url);
                    try
                    {
                        pageBuilder.Build();
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(ex.Message);
                        break;
                    }
                }

            });
        }
    }
}
