/*
 * Listing-page variant for sections with showings: each film gets the with-seances part builder,
 * no film is skipped as recently parsed, and GetNumbersItem gives 1.
 */
using Common.SharedObject.Cinemas;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaWithSeancesBuilderPage : AllocineCinemaBuilderPage
    {
        public AllocineCinemaWithSeancesBuilderPage(IWebDriver driver, string url, string pagesRadicalPath) : base(driver, url, pagesRadicalPath)
        {
        }

        protected override AllocineCinemaPartConstructorBuilder GetAllocineCinemaPartConstructorBuilder(IWebDriver driver, string url, Cinema cinema)
        {
            return new AllocineCinemaPartWithSeancesConstructorBuilder(driver,url,cinema);
        }

        protected override bool RecentlyParsed(Cinema movie)
        {
            // Films on these pages are rebuilt on every run, whatever their ParsedDate.
            return false;
        }

        protected override int GetNumbersItem()
        {
            return 1;
        }
    }
}
