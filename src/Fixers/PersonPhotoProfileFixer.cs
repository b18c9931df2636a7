/*
 * Rebuilds a given set of persons from their web pages in parallel, saves each one, and spreads
 * each resulting profile photo to movies and users. Fix() first loads all movies and users and
 * builds one photo propager from them. It then runs Fix(person) over the query through
 * Utility.LaunchMultiTask. Each Fix(person) opens its own Chrome driver and disposes it when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.Parser.Builders.AllocinePersonBuilders;
using Common.Containers;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Persons;
using Common.Updaters.Persons;
using Common.Updaters._Series;
using Common.Core.PhotoPropagers;
using Common.Datas;
using Common.PageParsers;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium.Chrome;
using Unity;
using OpenQA.Selenium;

namespace CineBot.Fixers
{
    

    public class PersonPhotoProfileFixer : MultiItemsFromInternetFixer
    {
        private readonly IEnumerable<Person> _query;
        private IPersonProfilPhotoPropager _photoPropager;
        /// <summary>
        /// Static, so every parallel task logs through this one logger.
        /// </summary>
        private static readonly IProviderLogger Logger = new TeamcityLogger(NLog.LogManager.GetCurrentClassLogger());
        public PersonPhotoProfileFixer(IWebDriver driver, IEnumerable<Person> query) : base(driver)
        {
            _query = query;
        }

        /// <summary>
        /// Fix(person) relies on _photoPropager, which is set only here, so Fix() must run first.
        /// </summary>
        public override void Fix()
        {
            var movies = MongoContext.Instance.CinemaFactory.GetItems();
            var users = MongoContext.Instance.UserConversationFactory.GetItems();
            _photoPropager = UnityContainerCommon.GetContainer().Resolve<IPersonProfilPhotoPropagerFactory>()
                .GetPersonProfilPhotoPropager(users.Select(a=>a.Id).ToList(), movies.Cast<Film>().ToList());
            // The task count handed to LaunchMultiTask.
            int count = 8;
            Utility.LaunchMultiTask(_query, count, a =>
            {
                Fix(a);
            });
        }

        public void Fix(Person person)
        {
            // Each call has its own driver, so concurrent calls do not share a browser. The using
            // block disposes it on return and on exceptions.
            using (var driverAllocine = new ChromeDriver(System.Configuration.ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                try
                {
                    
                    AllocinePersonPartConstructorBuilder builder = new AllocinePersonPartConstructorBuilder(driverAllocine, person.Link, person);
                    builder.Build();
                    UnityContainerCommon.GetContainer().Resolve<IPersonUpdater>(EntityUpdaterType.Normal.ToString()).Update(person);
                    // The person is saved before this check, so persons without a photo are still
                    // updated but nothing is propagated for them.
                    if(Utility.IsNullOrEmpty(person.Photo)) return;
                    Logger.Info("############set photo");
                    _photoPropager.Propage(person);
                }
                catch (Exception e)
                {
                    // Errors are logged at Info level and end only this person's run.
                    Logger.Info("error" + e);
                }
            }
        }
    }
}
