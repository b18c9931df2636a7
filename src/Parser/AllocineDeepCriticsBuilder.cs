/*
 * Extends the rating-breakdown build with a crawl of the spectator review pages. After base.Build
 * fills the notes, it creates a pages builder for the "/critiques/spectateurs/" path and collects
 * commentators from every page. When any commentators are found, it derives critics from their
 * comments, and attaches the result to the cinema's SpectatorCritics only if the factory reports
 * it ready.
 */
using MoreLinq;
using OpenQA.Selenium;
using System;
using System.Linq;
using CineBot.ParserLib;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using CineBot.Persisters;

namespace CineBot.Parser
{
    public class AllocineDeepCriticsBuilder : AllocineCriticsBuilder
    {
        #region Contructors

        public AllocineDeepCriticsBuilder(IWebDriver driver, String url, Cinema cinema)
            : base(driver, url, cinema)
        {
        }
        #endregion

        #region Methods

        public override void Build()
        {
            base.Build();
            // Assigning the inherited field here is what makes Commentators, IsReadyToSave and
            // Save usable afterwards.
            AllocinePagesBuilder = new AllocineSpectatorCriticsPagesBuilder(Driver, Url, "/critiques/spectateurs/", Cinema);
            AllocinePagesBuilder.Build();

            if (AllocinePagesBuilder.Commentators.Any())
            {
                CriticsFromCommentsFactory criticsFromCommentsFactory = new CriticsFromCommentsFactory(AllocinePagesBuilder.Commentators, Cinema.Link);
                criticsFromCommentsFactory.SetUpCritics();
                if (criticsFromCommentsFactory.CriticsFromComments != null && criticsFromCommentsFactory.CriticsFromComments.IsReady())
                {
                    Cinema.SpectatorCritics.CriticsFromComments = criticsFromCommentsFactory.CriticsFromComments;
                }
            }
        }
        #endregion
    }
}
