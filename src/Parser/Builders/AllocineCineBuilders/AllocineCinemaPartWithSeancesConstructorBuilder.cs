/*
 * Cinema part builder whose seance step follows the page's "seance" tab and fills the cinema's
 * projecting days through AllocineCinemaBuilderSeancePage.
 */
using CineBot.Parser.Builders.AllocineCineBuilders.Seances;
using Common.SharedObject.Cinemas;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaPartWithSeancesConstructorBuilder : AllocineCinemaPartConstructorBuilder
    {
        public AllocineCinemaPartWithSeancesConstructorBuilder(IWebDriver driver, string url, Cinema cinema) : base(driver, url, cinema)
        {
        }

        protected override void BuildSeancePage()
        {
            var url = GetCurrentUrl("seance");
            // With no valid seance link, the cinema's projecting days are left unchanged.
            if (IsValidatedUrl(url) == false)
            {
                return;
            }
            var cinemaPageBuilder = new AllocineCinemaBuilderSeancePage(Driver, url, Cinema);
            cinemaPageBuilder.Build();
        }
    }
}
