/*
 * Fills a cinema's casting from an Allocine casting page by overriding the base casting builder's
 * four hooks with cinema factories and XPath patterns. Directors and actors come from cards in the
 * casting-director and casting-actor sections, producers from casting-list entries whose itemprop
 * contains producer, and writers are never gathered.
 */
using CineBot.Parser.Constructors;
using HtmlAgilityPack;
using Common.SharedObject.Cinema;
using Common.SharedObject.Entities;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilder
{
    public class AllocineCinemaBuilderCastingPage : AllocineBuilderFilmCastingPage
    {
        public Cinema Cinema;
        public AllocineCinemaBuilderCastingPage(IWebDriver driver, string url, Cinema cinema)
            : base(driver, url, cinema)
        {
            // The same Cinema is also handed to the base constructor, so both hold one object.
            Cinema = cinema;
        }

        protected override void BuildDirectors()
        {
            BuildDirectors(typeof(CinemaDirectorFactory), "//main[@id='content-layout']//section[contains(@class, 'casting-director')]//div[contains(@class, 'card')]");
        }

        protected override void BuildActors()
        {
            BuildActors(typeof(CinemaActorFactory), "//main[@id='content-layout']//section[contains(@class, 'casting-actor')]//div[contains(@class, 'card')]");
        }

        protected override void BuildProducers()
        {
            BuildProducers(typeof(CinemaProducerFactory), "//main[@id='content-layout']//div[contains(@class, 'casting-list')]//div[contains(@itemprop, 'producer')]");
        }

        /// <summary>
        /// Left empty so that building a cinema's casting adds no writers.
        /// </summary>
        protected override void BuildWriters() { }
    }
}
