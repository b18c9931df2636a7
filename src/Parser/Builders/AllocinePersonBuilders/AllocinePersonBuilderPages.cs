/*
 * Walks the alphabetical person index letter by letter, from A to Z, building each numbered page
 * with AllocinePersonBuilderPage. The app settings "person-page-alphabet" and "person-page-index"
 * give a resume point. Letters before the configured letter are skipped, and the configured letter
 * starts at the configured page. For example, "C" and 4 skip A and B, run C from page 4, and run D
 * to Z from page 1. Paging a letter stops at the first page whose build throws.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using MoreLinq;
using OpenQA.Selenium;
using Evrifen.Service.Utilities;
using System.Linq;

namespace CineBot.Parser.Builders.AllocinePersonBuilders
{
    public class AllocinePersonBuilderPages : GenericBuilder
    {
       


        public AllocinePersonBuilderPages(IWebDriver driver, string url)
            : base(driver, url)
        {
        }
        public override void Build()
        {
            LoadPage();

            /* http://www.allocine.fr/personne/toutes/alphabetique-C/?page=4*/
            var aphabetList = new List<string>
            {
                "A",
                "B",
                "C",
                "D",
                "E",
                "F",
                "G",
                "H",
                "I",
                "J",
                "K",
                "L",
                "M",
                "N",
                "O",
                "P",
                "Q",
                "R",
                "S",
                "T",
                "U",
                "V",
                "W",
                "X",
                "Y",
                "Z"
            };

            // Each letter is paired with its position so that it can be compared with the
            // configured letter's position.
            aphabetList.Select((o, i) => new { index = i, letter = o }).ForEach(item =>
            {
                var paginationAlphabet = ConfigurationManager.AppSettings["person-page-alphabet"];
                // FindIndex returns -1 when the setting is not one of the letters. Then no letter
                // is skipped and each starts at page 1.
                int paginationIndex = aphabetList.FindIndex(a => a == paginationAlphabet);

                if (item.index < paginationIndex)
                {
                    return;
                }
                // The configured start page applies to the configured letter only; the others start
                // at page 1, and pages run up to 499.
                int paginationNumber = item.letter == paginationAlphabet ? int.Parse(ConfigurationManager.AppSettings["person-page-index"]) : 1;
                for (int i = paginationNumber; i < 500; i++)
                {
                    string paginationUrl = string.Format("{0}/alphabetique-{1}/?page={2}", "http://www.allocine.fr//personne/toutes/", item.letter, i);
                    var builderPage = new AllocinePersonBuilderPage(Driver,  paginationUrl);
                    try
                    {
                        builderPage.Build();
                    }
                    catch (Exception ex)
                    {
                        // A page that lists nobody ends this letter; the next letter goes on.
                        Logger.Info(ex.Message);
                        break;
                    }
                }
            });



        }
    }
}
