/*
 * Abstract base for IFixer implementations that keeps a Selenium web driver for subclasses to use
 * in Fix.
 */
using OpenQA.Selenium;

namespace CineBot.Fixers
{
    public abstract class MultiItemsFromInternetFixer : IFixer
    {
        protected readonly IWebDriver Driver;

        protected MultiItemsFromInternetFixer(IWebDriver driver)
        {
            Driver = driver;
        }

        public abstract void Fix();
    }
}
