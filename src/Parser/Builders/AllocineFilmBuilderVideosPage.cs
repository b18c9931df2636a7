/*
 * Builder for a film's video page. Build only loads the page. A subclass can call Build(type,
 * pattern) to turn each node matched by the XPath into a video through a VideoBuilder factory from
 * EntityFactoryFabric. Each video is appended to the film unless one with the same Link is already
 * there.
 */
using System;
using System.Linq;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using Common.SharedObject;
using CineBot.Parser.Builders.EntityFactories;
using CineBot.Parser.Builders.EntityFactories.Videos;

namespace CineBot.Parser.Builders
{
    public abstract class AllocineFilmBuilderVideosPage : GenericBuilder
    {
        private readonly Film _film;

        protected AllocineFilmBuilderVideosPage(IWebDriver driver, string url, Film film)
            : base(driver, url)
        {
            _film = film;
        }

        #region Implementation of IBuilder

        public override void Build()
        {
            LoadPage();
        }
        #endregion

        protected void Build(Type type, string pattern)
        {
            var tagVideos = PageResult.SelectNodes(pattern);

            if (tagVideos == null)
            {
                Logger.Info(string.Format("ERROR xpath: pattern {0} no match", pattern));

                return;
            }

            // MoreLinq's ForEach runs directly over the HtmlNodeCollection.
            tagVideos.ForEach(videoNode =>
            {
                // Nodes whose factory is missing or is not a VideoBuilder are skipped.
                var factory = EntityFactoryFabric.Instance.Get(type, videoNode, _film) as VideoBuilder;

                if (factory == null)
                    return;

                factory.Build();

                // Videos is not initialised here, so the film must already have a non-null Videos
                // list.
                if (_film.Videos.All(a => a.Link != factory.Video.Link))
                    _film.Videos.Add(factory.Video);
            });
        }
    }
}
