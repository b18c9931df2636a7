using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    /// <summary>
    /// Build does nothing, so the page is never loaded.
    /// </summary>
    public class AllocinePersonBuilder : GenericBuilder
    {
        public AllocinePersonBuilder(IWebDriver driver, string url) : base(driver, url)
        {
        }

        public override void Build()
        {
        }
    }
}
