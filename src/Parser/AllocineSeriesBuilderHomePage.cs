/*
 * Fills a Series from its main page by extending the film home page builder. Overrides read series
 * fields from the data_box table and find each row by its label text through GetHomePageInfoHtml.
 * Build runs the base steps and then adds format and status.
 */
namespace CineBot.Parser
{
    using System.Linq;
    using Common.SharedObject;

    using CineBot.Parser.Builders;

    using Common.SharedObject.ESeries;

    using HtmlAgilityPack;

    using MoreLinq;

    using OpenQA.Selenium;

    public class AllocineSeriesBuilderHomePage : AllocineFilmBuilderHomePage
    {
        public Series _series;

        public AllocineSeriesBuilderHomePage(IWebDriver driver, string url, Series series)
            : base(driver, url, series)
        {
            _series = series;
        }

        public override void Build()
        {
            base.Build();

            SetFomart();

            SetStatus();
        }

        /// <summary>
        /// A start index of 0 makes the search begin at row 1. Each link in the Genre cell becomes
        /// a category, unless one with the same name already exists.
        /// </summary>
        protected override void SetCategory()
        {
            var htmlNode = GetHomePageInfoHtml(0, "Genre", "//div[@class='data_box']//table[contains(@class,'data_box_table')]//tr[{0}]//th//span", "//div[@class='data_box']//table[contains(@class,'data_box_table')]//tr[{0}]//td");

            if (htmlNode != null)
            {
                if (htmlNode.Elements("a").Any())
                {
                    htmlNode.Elements("a").ForEach(item =>
                    {
                        var name = item.Element("span").InnerText.Replace("\r\n", string.Empty);
                        if (_series.Categories.All(a => a.Name != name))
                            _series.Categories.Add(new CategoryBase
                            {
                                Date = System.DateTime.Now,
                                Name = name,
                                Link = "http://www.allocine.fr/" + item.Attributes["href"].Value
                            });
                    });
                }
            }
        }

        /// <summary>
        /// An empty result keeps any nationality that is already set.
        /// </summary>
        protected override void SetNationality()
        {
            var nationality = GetHomePageInfo(1, "Nationalité", "//div[@class='data_box']//table[contains(@class,'data_box_table')]//tr[{0}]//th//span", "//div[@class='data_box']//table[contains(@class,'data_box_table')]//tr[{0}]//td//a");
            if (!string.IsNullOrEmpty(nationality))
                _series.Nationality = nationality;
        }

        private void SetFomart()
        {
            // The label search for Format starts at row 4.
            var format = GetHomePageInfo(3, "Format", "//div[@class='data_box']//table[contains(@class,'data_box_table')]//tr[{0}]//th//span", "//div[@class='data_box']//table[contains(@class,'data_box_table')]//tr[{0}]//td");
            if (!string.IsNullOrEmpty(format))
                _series.Format = format.Replace("\r\n", string.Empty);
        }

        /// <summary>
        /// Every paragraph longer than 50 characters overwrites Synopsis, so the last long
        /// paragraph on the page wins.
        /// </summary>
        protected override void SetSynopsis()
        {
            var htmlNodes = PageResult.SelectNodes("//div[@id='col_main']//div[@class='margin_30t margin_20b']//p");
            if (htmlNodes == null) return;
            if (htmlNodes.Count > 0)
            {
                htmlNodes
                    .ForEach(a =>
                    {
                        if (a.InnerText.Length > 50)
                        {
                            _series.Synopsis = a.InnerText.Replace("\r\n", string.Empty);
                        }
                    });
            }
        }

        protected override void SetName()
        {
            HtmlNode htmlNode = PageResult.SelectSingleNode("//head/title");
            // The name is the title text before the first hyphen, with line breaks removed and the
            // result trimmed. For example "Foo - Bar" gives "Foo". A name that itself contains a
            // hyphen is cut at that hyphen.
            if (htmlNode != null)
                _series.Name = htmlNode.InnerText.Split(new[] { "-" }, System.StringSplitOptions.RemoveEmptyEntries)[0].Replace("\n", string.Empty).Replace("\r", string.Empty).Trim();
        }

        private void SetStatus()
        {
            // Status is read from a fixed position, the first cell of row 5, with no label check.
            var path = "//div[@class='data_box']//div[@class='content']//table//tr[5]//td[1]";

            var node = PageResult.SelectSingleNode(path);

            if (node == null) return;

            // Any text without "En production", including an unrelated cell, yields End.
            _series.Status = node.InnerText.Contains("En production") ? FilmStatus.Production : FilmStatus.End;
        }

        /// <summary>
        /// Returns the matched cell's InnerText, or null when no row matched.
        /// </summary>
        private string GetHomePageInfo(int startIndex, string label, string xpathlabel, string xpathresponse)
        {
            var node = GetHomePageInfoHtml(startIndex, label, xpathlabel, xpathresponse);

            if (node != null) return node.InnerText;

            return null;
        }

        /// <summary>
        /// Checks the label rows startIndex+1 through 11, incrementing before each query. With
        /// startIndex 3, rows 4, 5, 6 and so on are tried until a label contains the text. If that
        /// row's value cell is missing, the loop condition then fails, so the search ends and
        /// returns null instead of trying later rows.
        /// </summary>
        private HtmlNode GetHomePageInfoHtml(int startIndex, string label, string xpathlabel, string xpathresponse)
        {
            int index = startIndex;
            HtmlNode detail = null;

            while (index < 11 && (detail == null || !detail.InnerText.Contains(label)))
            {
                index++;
                var detailQuery = string.Format(xpathlabel, index);
                detail = PageResult.SelectSingleNode(detailQuery);

                if (detail == null)
                {
                    continue;
                }

                if (detail.InnerText.Contains(label))
                {
                    var valueQuery = string.Format(xpathresponse, index);
                    var valueNode = PageResult.SelectSingleNode(valueQuery);
                    if (valueNode == null)
                    {
                        continue;
                    }

                    return valueNode;
                }
            }

            return null;
        }

        /// <summary>
        /// A decimal comma is turned into a point, so "3,5" parses as 3.5. An absent value gives
        /// 0.0, and text that is not a number makes double.Parse throw.
        /// </summary>
        private double GetNote(int startIndex, string label)
        {
            var noteString = GetHomePageInfo(startIndex, label, "//div[@class='data_box']//table[contains(@class,'data_box_table')]//tr[{0}]//th//span//a", "//div[@class='data_box']//table[contains(@class,'data_box_table')]//tr[{0}]//td//span[@class='note']//a");

            if (!string.IsNullOrEmpty(noteString))
                return double.Parse(noteString.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
            return 0.0;
        }

        protected override void SetPressNote()
        {
            // The press label search starts after row 4, and the spectator search after row 5.
            _series.PressNote = GetNote(4, "Presse");
        }

        protected override void SetSpectatorNote()
        {
            _series.SpectatorNote = GetNote(5, "Spectateurs");
        }
    }
}
