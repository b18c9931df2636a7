/*
 * Cinema part builder whose seance step only logs, so projecting days are never parsed or changed.
 */
using Common.SharedObject.Cinemas;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaPartWithoutSeancesConstructorBuilder : AllocineCinemaPartConstructorBuilder
    {
        public AllocineCinemaPartWithoutSeancesConstructorBuilder(IWebDriver driver, string url, Cinema cinema) : base(driver, url, cinema)
        {
        }

        protected override void BuildSeancePage()
        {
            Logger.Info("no need to parse seances");
        }
    }
}
