/*
 * Base for the builders that turn one HTML node into a PersonBase. The constructor gives
 * subclasses the logger passed in, a persons provider from the common container, and the person
 * adder registered under the PersonAdderType.Allocine name. That adder is resolved with the same
 * logger, so lookups and additions log in the same place.
 */
using System.Collections.Generic;
using Common.Containers;
using Common.Providers.Persons;
using Common.SharedObject;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using CineBot.Container;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public abstract class ParticipantBuilder : IParticipantBuilder
    {
        #region Properties

        protected readonly IProviderLogger Logger;
        protected readonly IPersonsProvider PersonsProvider;
        protected readonly IPersonAdder PersonAdder;

        #endregion

        #region Constructor

        protected ParticipantBuilder(IProviderLogger logger)
        {
            Logger = logger;
            PersonsProvider = UnityContainerCommon.GetContainer().Resolve<IPersonsProvider>();
            // The override replaces the adder's logger constructor argument with the caller's
            // logger.
            ParameterOverride loggerOverride = new ParameterOverride("logger", logger);
            PersonAdder = UnityContainerWebParser.GetContainer()
                .Resolve<IPersonAdder>(PersonAdderType.Allocine.ToString(), loggerOverride);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The driver is passed so that a person not yet stored can be added by a subclass, and
        /// titles is what subclasses check to choose the returned type.
        /// </summary>
        public abstract PersonBase Build(IWebDriver driver, HtmlNode node, List<string> titles);

        #endregion
    }
}
