/*
 * Fills a Person's basic fields from the person's main page: a placeholder photo, full name,
 * crafts, nationality, and birth date and place. Build loads the page once, then runs each setter
 * in turn. Every setter except SetName catches and logs its own exceptions, so one failing field
 * does not stop the others. Crafts, nationality and birth are read through GetHomePageInfoHtml,
 * which finds the meta item whose label text equals a given French word.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Common.SharedObject;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using Evrifen.Service.Utilities.Resources;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocinePersonBuilders
{
    public class AllocinePersonBuilderHomePage : GenericBuilder
    {


        #region MyRegion
        private readonly Person _person;
        #endregion
        #region .ctor

        public AllocinePersonBuilderHomePage(IWebDriver driver, string url, Person person)
            : base(driver, url)
        {
            _person = person;
        }

        #endregion

        #region override Methods

        /// <summary>
        /// The setters only read PageResult, so LoadPage has to run before them.
        /// </summary>
        public override void Build()
        {
            LoadPage();

            SetPhoto();
            SetName();
            SetCrafts();
            SetNationality();
            SetBirth();
        }

        #endregion
        #region  Methods
        /// <summary>
        /// Reads nothing from the page; it only puts the empty avatar on a person that has no photo
        /// yet.
        /// </summary>
        private void  SetPhoto()
        {

            try
            {

                if (_person.Photo.IsNullOrEmpty())
                {
                    _person.Photo = ImagesResources.AvatarEmpty;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Error SetPhoto : {0}", ex));
            }
        }


        private void SetNationality()
        {
            try
            {
                var nationalityNode = GetHomePageInfoHtml("Nationalité");
                if (nationalityNode == null)
                {
                    return;
                }
                _person.Nationality = nationalityNode.InnerText.InnerTextCleaner();

            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Error SetNationality : {0}", ex));
            }
        }

        /// <summary>
        /// Unlike the other setters this one has no try block, so an exception here would leave
        /// Build. A missing title node is logged and FullName is kept.
        /// </summary>
        protected void SetName()
        {
            string fullNamePattern = "//main[@id='content-layout']//div[contains(@class,'titlebar-title titlebar-title-lg')]";

            var fullNameNode = PageResult.SelectSingleNode(fullNamePattern);
            if (fullNameNode == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", fullNamePattern));
                return;
            }
            string fullName = fullNameNode.InnerText.InnerTextCleaner();
            _person.FullName = fullName;
        }

        private void SetBirth()
        {

            try
            {
                Logger.Info("\nSet Birth ");
               
                var birth = GetHomePageInfoHtml("Naissance");              
                

                var birthPropertyNode = birth?.SelectSingleNode(".//a[contains(@class,'xXx')]");
                if (birthPropertyNode == null)
                {
                    Logger.Info(string.Format("pattern {0} doesn't match", ".//a[contains(@class,'xXx')]"));
                    return;
                }
                Logger.Info(string.Format("value of birth {0}", birthPropertyNode.InnerText.InnerTextCleaner()));
                if (string.IsNullOrEmpty(birthPropertyNode.InnerText.InnerTextCleaner()))
                {
                    return;
                }
                // BirthChaine keeps the raw text even when the date parse below fails.
                _person.BirthChaine = birthPropertyNode.InnerText.InnerTextCleaner();

                try
                {
                    var mFormat = new CultureInfo("fr-FR");
                    // Parsed with French culture, so a text such as "12 mars 1970" gives that
                    // date. Text that does not parse leaves Birth unchanged.
                    _person.Birth = DateTime.Parse(birthPropertyNode.InnerText.InnerTextCleaner(),mFormat);
                }
                catch (Exception)
                {
                    // ignored
                }

    

                // Takes the text inside parentheses in the whole birth item, e.g. "... (Paris,
                // France)" gives "Paris, France". When nothing matches, the named group is not
                // null: its Value is empty, so BirthLocation is set to the empty string.
                var matches = Regex.Match(birth.InnerText.InnerTextCleaner(), @"\((?<value>.\s*.+)\)");
                var matchVault = matches.Groups["value"];
                if (matchVault == null)
                {
                    return;
                }
                _person.BirthLocation = matchVault.Value;



            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("\nerror Birth date {0}", ex));
            }
        }

        private void SetCrafts()
        {
            try
            {
                // The label is tried in its plural form first and then singular, because the page
                // uses either one.
                var crafts = GetHomePageInfoHtml("Métiers") ?? GetHomePageInfoHtml("Métier");
                var craftNodes = crafts.SelectNodes(".//a[contains(@class,'xXx')]");
                if (craftNodes == null)
                {
                    Logger.Info(string.Format("pattern {0} doesn't match", ".//a[contains(@class,'xXx')]"));
                    return;
                }
                /* <a class="xXx ! cbg_n" href="/personne/24415/metier_ztdh1iEWnz51OYeu2zlphg==/"><span>Acteur</span></a>
                 * <a class="xXx ! cbg_n" href="/personne/24415/metier_ztdh1iEWnz51OYeu2zlphg==/"><span>Scénariste</span></a><a class="xXx ! cbg_n plus" href="/personne/24415/metier/"><span>plus</span></a>*/
                craftNodes.ForEach(craftNode =>
                {

                    string value = craftNode.InnerText.InnerTextCleaner();
                    // The trailing "plus" link shown in the sample markup above is a "more" link,
                    // not a craft.
                    if (value == @"plus")
                    {
                        return;
                    }
                    // Values already on the person are not added again, so repeated runs do not
                    // grow the list.
                    if (_person.Crafts.All(a => a != value))
                    {
                        _person.Crafts.Add(value);
                    }
                });
                // Also removes any duplicates that were already in the stored list before this
                // run.
                _person.Crafts = _person.Crafts.Distinct().ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Error  SetCraft: {0} ", ex));
            }
        }

        /// <summary>
        /// Scans every meta-body item on the first section and returns the last one whose light
        /// span text equals label exactly; returns null when there are no items or none match.
        /// </summary>
        private HtmlNode GetHomePageInfoHtml(string label)
        {
            HtmlNode node = null;
            string pattern = "//main[@id='content-layout']//section[1]//div[@class='meta']//div[@class='meta-body']//div[@class='meta-body-item']";
            var categoryNodes = PageResult.SelectNodes(pattern);
            if (categoryNodes == null)
            {
                Logger.Info(string.Format("pattern {0} doesn't match", pattern));
                return null;
            }
           

            categoryNodes.ForEach(categoryNode =>
            {
                pattern = ".//span[contains(@class,'light')]";
                var nameNode = categoryNode.SelectSingleNode(pattern);
                if (nameNode == null)
                {
                    Logger.Info(string.Format("pattern {0} doesn't match", pattern));
                    return;
                }
                
                if (nameNode.InnerText.InnerTextCleaner() != label)
                {
                    return;
                }
                node = categoryNode;

            });

            return node;
        }
        #endregion
    }
}
