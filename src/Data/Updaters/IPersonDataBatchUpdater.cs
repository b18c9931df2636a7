/*
 * Declares a batch update step that runs through a Selenium web driver.
 */
using OpenQA.Selenium;

namespace CineBot.Data.Updaters
{
    public interface IPersonDataBatchUpdater
    {
        void Update(IWebDriver driver);
    }
}
