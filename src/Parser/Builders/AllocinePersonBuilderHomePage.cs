/*
 * Fills a Person from a person's home page. Build loads the page into PageResult, then sets the
 * photo, full name, crafts, nationality and birth in that order, each step writing straight onto
 * the shared _person. The photo step only reuses an image already held in the person's
 * promotional, movie or series photo lists, so those lists must be filled before Build runs.
 * Crafts, nationality and birth all read labelled blocks of the page's meta section through
 * GetHomePageInfoHtml. Every step except SetName catches and logs its own exceptions, so one
 * failing field does not stop the others.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Common.SharedObject;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using MoreLinq;
// ReSharper disable UnusedMethodReturnValue.Local

namespace CineBot.Parser.Builders
{
    public class AllocinePersonBuilderHomePage : GenericBuilder
    {
        /// <summary>
        /// The person being filled. It is passed in and mutated, not created here, so the caller
        /// keeps the result.
        /// </summary>
        private readonly Person _person;
        public AllocinePersonBuilderHomePage(OpenQA.Selenium.IWebDriver driver, string  url, Person person)
            : base(driver, url)
        {
            _person = person;
        }
        public override void  Build()
        {
            // LoadPage must run first, because every step below queries PageResult.
            LoadPage();
            SetPhoto();
            SetName();
            SetCrafts();
            SetNationality();
            SetBirth();
        }
        private void SetPhoto()
        {
         
            try
            {
                const string photoNodePattern = "//main[@id='content-layout']//section[1]//div[contains(@class,'card card-entity')]//figure//a//img";
                var photoNode = PageResult.SelectSingleNode(photoNodePattern);
                if (photoNode == null)
                {
                    Logger.Info($"pattern {photoNodePattern} doesn't match");
                    return;
                }
                // Captures the digits just before "jpg" in the lower-cased src; for example
                // ".../12345.jpg" gives photoId "12345".
                var photoIdPatternSource = @"s*.+\/(?<value>[0-9]+).jpg";
                if (!Regex.IsMatch(photoNode.Attributes["src"].Value.ToLower(), photoIdPatternSource))
                {
                    Logger.Info($"pattern {photoIdPatternSource} doesn't match with src photo '{photoNode.Attributes["src"].Value.ToLower()}'");
                    return;
                }
                var photoId = Regex.Match(photoNode.Attributes["src"].Value.ToLower(), photoIdPatternSource).Groups["value"].Value;

                //look if you can find the photo in all parsed photoPage
                var photoIdPattern = @"s*.+\/(?<value>" + photoId + ").jpg";
                // The lists are searched in order: promotional photos, then movie photos, then
                // series photos, and the first list holding a match wins. The same id pattern is
                // rebuilt around the extracted digits so it matches any image URL ending in that
                // id.
                var photo = _person.PromotionalPhotos.SingleOrDefault(a => Regex.IsMatch(a.Image, photoIdPattern)) ?? _person.MoviePhotos.SingleOrDefault(
                    a => Regex.IsMatch(a.Image, photoIdPattern));
                if (photo == null) photo = _person.SeriesPhotos.SingleOrDefault(a => Regex.IsMatch(a.Image, photoIdPattern));
                // If no parsed photo carries that id, Photo is left as it was.
                if (photo == null) return;
                _person.Photo = photo.Image;
            }
            catch (Exception e)
            {
                Logger.Error($"Error SetPhoto : {e}");
            }
        }
        private void SetNationality()
        {
            try
            {
                // Only a meta block whose cleaned label text is exactly "Nationalité" is used.
                var nationalityNode = GetHomePageInfoHtml("Nationalité");
                if (nationalityNode == null) return;
               _person.Nationality = nationalityNode.InnerText.InnerTextCleaner();
            }
            catch (Exception e)
            {
                Logger.Error($"Error SetNationality : {e}");
            }
        }
        /// <summary>
        /// Unlike the other steps, this one has no try/catch, so an exception here leaves Build and
        /// skips crafts, nationality and birth.
        /// </summary>
        protected void SetName()
        {
            const string nameNodePattern = "//main[@id='content-layout']//div[contains(@class,'titlebar-title titlebar-title-lg')]";
            var nameNode = PageResult.SelectSingleNode(nameNodePattern);
            if (nameNode == null)
            {
                Logger.Info($"pattern {nameNodePattern} doesn't match");
                return;
            }

            var fullName = nameNode.InnerText.InnerTextCleaner();
            _person.FullName = fullName;
        }
        
        private void SetBirth()
        {
            try
            {
                Logger.Info("\nSet Birth ");
                // The "Naissance" block holds the date link and, in parentheses, the birth place.
                // actorInfoHtml is kept because the place is read later from the block's whole
                // text.
                var actorInfoHtml = GetHomePageInfoHtml("Naissance");
                // The null-conditional lets a missing block fall through to the same
                // log-and-return as a missing link.
                var birthNode = actorInfoHtml?.SelectSingleNode(".//a[contains(@class,'xXx')]");
                if (birthNode == null)
                {
                    Logger.Info("pattern .//a[contains(@class,'xXx')] doesn't match");
                    return;
                }
                Logger.Info($"value of birth {birthNode.InnerText.InnerTextCleaner()}");
                if (String.IsNullOrEmpty(birthNode.InnerText.InnerTextCleaner())) return;
                // The raw date text is stored before parsing, so it survives even when parsing
                // fails.
                _person.BirthChaine = birthNode.InnerText.InnerTextCleaner();
                try
                {
                    // French culture lets French month names and day-first order parse, e.g. "12
                    // mars 1970" gives 12 March 1970. Text that does not parse leaves Birth
                    // unchanged.
                    var culture = new CultureInfo("fr-FR");
                    _person.Birth = DateTime.Parse(birthNode.InnerText.InnerTextCleaner(), culture);
                }
                catch (Exception)
                {
                    //i known ...  this is bad because it assure no failed
                }
                // The greedy .+ takes everything from the first "(" to the last ")" of the block
                // text; for "… (Lyon, France)" the place is "Lyon, France".
                var birthLocationItem = Regex.Match(actorInfoHtml.InnerText.InnerTextCleaner(), @"\((?<value>.\s*.+)\)").Groups["value"];
                if (birthLocationItem == null) return;
                _person.BirthLocation = birthLocationItem.Value;
            }
            catch (Exception e)
            {
                Logger.Error($"\nerror Birth date {e}");
            }
        }
        private void SetCrafts()
        {
            try
            {
                // The plural label is tried first, then the singular, because blocks are matched
                // by exact label text.
                var actorInfoHtml = GetHomePageInfoHtml("Métiers") ?? GetHomePageInfoHtml("Métier");
                var crafts = actorInfoHtml.SelectNodes(".//a[contains(@class,'xXx')]");
                if (crafts == null)
                {
                    Logger.Info("pattern .//a[contains(@class,'xXx')] doesn't match");
                    return;
                }
                crafts.ForEach(craftNode =>
                {
                    var craftName = craftNode.InnerText.InnerTextCleaner();
                    // The "plus" link is not a craft name, so it is skipped.
                    if (craftName == "plus") return;
                    _person.Crafts.Add(craftName);
                });
            }
            catch (Exception e)
            {
                Logger.Error($"Error  SetCraft: {e} ");
                
            }
        }
        /// <summary>
        /// Returns the meta-body-item whose "light" span text equals label exactly. It returns null
        /// when no item matches or the item pattern finds nothing. Every item is visited, and the
        /// lambda keeps assigning node rather than stopping, so the last match wins.
        /// </summary>
        private HtmlAgilityPack.HtmlNode GetHomePageInfoHtml(String label)
        {
            const string actorInfoNodePattern = "//main[@id='content-layout']//section[1]//div[@class='meta']//div[@class='meta-body']" +
                                          "//div[@class='meta-body-item']";
            HtmlAgilityPack.HtmlNode node = null;
            var categories = PageResult.SelectNodes(actorInfoNodePattern);
            if (categories == null)
            {
                Logger.Info($"pattern {actorInfoNodePattern} doesn't match");
                return null;
            }
            categories.ForEach(categoryNode =>
            {
                var categoryName = categoryNode.SelectSingleNode(".//span[contains(@class,'light')]");
                if (categoryName == null)
                {
                    Logger.Info("pattern .//span[contains(@class,'light')] doesn't match");
                    return;
                }
                var categoryLabel = categoryName.InnerText.InnerTextCleaner();
                if (categoryLabel != label) return;
                node = categoryNode;
            });
            return node;
        }
    }
}
