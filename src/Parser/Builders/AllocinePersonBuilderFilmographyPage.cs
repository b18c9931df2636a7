/*
 * Fills a person's Filmography from the filmography page, one FilmographyItem per content section.
 * The section heading sets the item type through GetType and decides whether each row's value is a
 * role or a function. Each table row becomes a FilmographyItemChild with an optional year, film
 * link, value and star rating. A failure inside one row is logged and only that row is lost, while
 * sections without a heading are skipped; the Filmography list is created on first use and then
 * appended to.
 */
using HtmlAgilityPack;
using Common.SharedObject;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using MoreLinq;
using OpenQA.Selenium;
using System;

namespace CineBot.Parser.Builders
{
    public class AllocinePersonBuilderFilmographyPage : GenericBuilder
    {
        private readonly Person _person;

        public AllocinePersonBuilderFilmographyPage(IWebDriver driver, string url, Person person)
            : base(driver, url)
        {
            _person = person;
        }

        public override void Build()
        {
            LoadPage();

            const string select = "//main[@id='content-layout']//section";

            var pageNodes = PageResult.SelectNodes(select);

            if (pageNodes == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", select));
                return;
            }

            //filmography
            pageNodes.ForEach(node =>
            {
                const string titleSelect = ".//div[contains(@class,'titlebar')]//h2";
                var titleNode = node.SelectSingleNode(titleSelect);

                if (titleNode == null)
                {
                    Logger.Info(string.Format("pattern {0} doesn't match", titleSelect));
                    return;
                }

                var name = Utility.InnerTextCleaner(titleNode.InnerText);

                // Created per section and added to the person even when no row parsed.
                var filmographyItem = new FilmographyItem();
                filmographyItem.Type = GetType(name);

                // SelectNodes returns null when a section has no rows, so such a section is added
                // with no children.
                node.SelectNodes(".//tbody//tr")?.ForEach(tr =>
                {
                    try
                    {
                        var filmographyItemChild = new FilmographyItemChild();

                        // Year stays unset when the first cell is not numeric, such as an empty
                        // cell.
                        if (Utility.IsNumeric(Utility.InnerTextCleaner(tr.SelectSingleNode(".//td[1]").InnerText)))
                            filmographyItemChild.Year = int.Parse(Utility.InnerTextCleaner(tr.SelectSingleNode(".//td[1]").InnerText));

                        var film = tr.SelectSingleNode(".//td[2]//a");

                        // A row without a linked film is still kept, with Film left null.
                        if(film != null)
                        {
                            filmographyItemChild.Film = new FilmBase();
                            filmographyItemChild.Film.Link = @"http://www.allocine.fr/" + film.Attributes["href"].Value;
                            filmographyItemChild.Film.Name = Utility.InnerTextCleaner(film.InnerText);
                        }

                        // Only the exact heading "Acteur" marks the value as a Role; every other
                        // heading marks a Function.
                        filmographyItemChild.LabelType = name == "Acteur" ? FilmographyChildLabelType.Role : FilmographyChildLabelType.Function;
                        filmographyItemChild.Value = Utility.InnerTextCleaner(tr.SelectSingleNode(".//td[3]").InnerText);

                        const string noteSelect = ".//td[4]//span[contains(@class,'stareval-note')]";

                        var noteNode = tr.SelectSingleNode(noteSelect);

                        // Rows without a rating are still added to Children, with no note.
                        if (noteNode == null)
                        {
                            Logger.Warning(string.Format("pattern {0} doesn't match", noteSelect));
                        }
                        else
                        {
                            // First tries the text with commas turned into dots, e.g. "3,5" into
                            // "3.5"; if that parse throws, the raw text is parsed instead, and a
                            // throw there too falls to the row catch and drops the row.
                            try { filmographyItemChild.Note = double.Parse(Utility.InnerTextCleaner(noteNode.InnerText).Replace(",", ".")); }
                            catch (Exception) { filmographyItemChild.Note = double.Parse(Utility.InnerTextCleaner(noteNode.InnerText)); }
                        }
                        
                        filmographyItem.Children.Add(filmographyItemChild);
                    }
                    catch (Exception e)
                    {
                        // Catches any failing step in the row, such as a missing td[3] cell whose
                        // InnerText read throws, so one bad row does not stop the others.
                        Logger.Error(string.Format("Error Filmography line: {0} ", e));
                    }
                });

                // Creates the list lazily so a person arriving with a null Filmography still gets
                // the items.
                if (_person.Filmography == null)
                    _person.Filmography = new System.Collections.Generic.List<FilmographyItem>();

                _person.Filmography.Add(filmographyItem);
            });
        }

        /// <summary>
        /// Maps the exact heading text to a type; unknown or differently spelled headings fall back
        /// to Participant.
        /// </summary>
        private FilmographyType GetType(string label)
        {
            if (label == "Réalisation") return FilmographyType.Director;
            if (label == "Acteur") return FilmographyType.Actor;
            if (label == "Scénario") return FilmographyType.Writer;
            if (label == "Musique") return FilmographyType.Production;
            if (label == "Production") return FilmographyType.Producer;

            return FilmographyType.Participant;
        }
    }
}
