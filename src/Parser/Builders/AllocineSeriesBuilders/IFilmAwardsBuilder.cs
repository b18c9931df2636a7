/*
 * Declares building the list of awards for a film from a link, through a Selenium driver.
 */
using System.Collections.Generic;
using Common.SharedObject.Award;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IFilmAwardsBuilder
    {
        List<AwardForFilm> BuildAwards(IWebDriver driver, string link);
    }
}
