/*
 * Builds the videos page for a Cinema by running the base film video build first, then a second
 * build pass that gives CinemaVideoFactory and an XPath selecting each video card in the content
 * section.
 */
namespace CineBot.Parser.Builders.AllocineCineBuilder
{
    using Common.SharedObject.Cinemas;

    using OpenQA.Selenium;

    public class AllocineCinemaBuilderVideosPage : AllocineFilmBuilderVideosPage
    {
        #region Fields

        public Cinema Cinema;

        #endregion

        public AllocineCinemaBuilderVideosPage(IWebDriver driver, string url, Cinema cinema)
            : base(driver, url, cinema)
        {
            this.Cinema = cinema;
        }

        #region Public Methods and Operators

        public override void Build()
        {
            base.Build();

            // This runs after the base build, so it uses the page that the base build has already
            // loaded.
            this
                .Build(
                    typeof(
                        CineBot.Parser.Builders.EntityFactories.Videos.CinemaVideoFactory),
                        "//section[@id='content-start']//article//section[contains(@class,'section')]//div[contains(@class,'card-video')]");
        }

        #endregion
    }
}
