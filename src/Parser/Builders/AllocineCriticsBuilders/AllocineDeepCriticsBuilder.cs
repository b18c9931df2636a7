/*
 * Adds every page of spectator reviews to the rating summary read. After the base build, unless
 * the page was marked as having no critics, it runs the pages builder over the
 * '/critiques/spectateurs/' path. When commentators are found, it turns them into
 * CriticsFromComments. These are stored on the Cinema's SpectatorCritics if the factory reports
 * them ready.
 */
namespace CineBot.Parser.Builders.AllocineCriticsBuilders
{
    using System.Linq;

    using Common.SharedObject.Critics;
    using Common.SharedObject.Cinemas;

    using OpenQA.Selenium;

    public class AllocineDeepCriticsBuilder : AllocineCriticsBuilder
    {
        public AllocineDeepCriticsBuilder(IWebDriver driver, string url, Cinema cinema)
            : base(driver, url, cinema)
        {
        }

        public override void Build()
        {
            base.Build();

            if (this.HasNotCriticsPage)
            {
                return;
            }

            // Kept in the inherited field so that Commentators, IsReadyToSave and SaveComments in
            // the base class see the collected commentators.
            this.AllocinePagesBuilder = new AllocineSpectatorCriticsPagesBuilder(
                this.Driver,
                this.Url,
                "/critiques/spectateurs/",
                this.Cinema);
            this.AllocinePagesBuilder.Build();

            // With no commentator, SpectatorCritics keeps only the star-level notes.
            if (!this.AllocinePagesBuilder.Commentators.Any())
            {
                return;
            }

            var criticsFromCommentsFactory = new CriticsFromCommentsFactory(
                this.AllocinePagesBuilder.Commentators,
                this.Cinema.Link);
            criticsFromCommentsFactory.SetUpCritics();
            if (criticsFromCommentsFactory.CriticsFromComments != null
                && criticsFromCommentsFactory.CriticsFromComments.IsReady())
            {
                this.Cinema.SpectatorCritics.CriticsFromComments = criticsFromCommentsFactory.CriticsFromComments;
            }
        }
    }
}
