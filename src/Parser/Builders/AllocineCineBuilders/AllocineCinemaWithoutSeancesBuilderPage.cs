/*
 * Listing-page variant for the "/films/" catalogue: films get the part builder without showings,
 * and a film parsed within the last 90 days is skipped.
 */
using System;
using Common.SharedObject.Cinemas;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaWithoutSeancesBuilderPage : AllocineCinemaBuilderPage
    {
        public AllocineCinemaWithoutSeancesBuilderPage(IWebDriver driver, string url, string pagesRadicalPath) : base(driver, url, pagesRadicalPath)
        {
        }

        protected override AllocineCinemaPartConstructorBuilder GetAllocineCinemaPartConstructorBuilder(IWebDriver driver, string url, Cinema cinema)
        {
            return new AllocineCinemaPartWithoutSeancesConstructorBuilder(driver,url,cinema);
        }

        protected override bool RecentlyParsed(Cinema movie)
        {
            if (movie.ParsedDate.HasValue)
            {
                // TimeSpan.Days counts whole days, so a film parsed 89 days and 23 hours ago
                // counts as 89 and is skipped, while at 90 days or more it is rebuilt. A film
                // never parsed is always rebuilt.
                return (DateTime.Now - movie.ParsedDate.Value).Days < 90;
            }
            return false;
        }

        protected override int GetNumbersItem()
        {
            return 1;
        }
    }
}
