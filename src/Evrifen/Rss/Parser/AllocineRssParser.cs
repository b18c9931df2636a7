/*
 * Turns each item of the feed loaded by the base parser into a model and keeps the models that
 * pass validation. It then hands the whole list to a persister chosen by the same parser type.
 * Both the item factory and the persister come from singleton lookups keyed by that type.
 */
using System.Collections.Generic;
using CineBot;
using CineBot.BotService;
using CineBot.Parser;
using Common.SharedObject;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using MoreLinq;
using System.ServiceModel.Syndication;

namespace Evrifen.Rss.Parser
{
    public abstract  class AllocineRssParser : RssParser
    {
        /// <summary>
        /// This list is only ever added to, so a second call to Parse also passes the models from
        /// earlier calls to the persister.
        /// </summary>
        private List<IRssParserModel> _models;

        public AllocineRssParser() : base()
        {
            _models = new List<IRssParserModel>();
        }

        public void Parse(RssParserType type)
        {
            base.Parse();

            foreach (var item in this.Feed.Items)
            {
                var modelFabric = RssFactoryFabric.Instance.Get(type, item);
                modelFabric.Build();

                if (modelFabric.IsValidate())
                    _models.Add(modelFabric.Model);

            }
            var persister = RssPersisterFabric.Instance.Get(type, _models);

            if (persister.IsReady())
                persister.Persist();
        }
    }
}
