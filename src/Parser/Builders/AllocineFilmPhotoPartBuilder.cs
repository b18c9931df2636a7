/*
 * Builder for a film's photo page. Build only loads the page, and Build(type, pattern) turns each
 * matched node into a photo through a PhotoBuilder factory. Each photo is added unless one with
 * the same Image is already present. No match returns silently.
 */
using System;
using System.Linq;
using CineBot.Parser.Builders.EntityFactories;
using CineBot.Parser.Builders.EntityFactories.Photos;
using Common.SharedObject;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    public abstract class AllocineFilmPhotoPartBuilder : GenericBuilder
    {
        private readonly Film Film;

        protected AllocineFilmPhotoPartBuilder(IWebDriver driver, string url, Film film)
            : base(driver, url)
        {
            Film = film;
        }

        #region Implementation of IBuilder

        public override void Build()
        {
            LoadPage();

        }
        #endregion

        protected void Build(Type type, string pattern)
        {
            var list = PageResult.SelectNodes(pattern);

            if (list == null)
            {
                return;
            }

            list.ForEach(item =>
            {
                var factory = EntityFactoryFabric.Instance.Get(type, item, Film) as PhotoBuilder;

                if (factory == null)
                    return;

                factory.Build();

                // Photos must already be non-null; deduplication compares the Image value only.
                if (Film.Photos.All(a => a.Image != factory.Photo.Image))
                    Film.Photos.Add(factory.Photo);
            });
        }
    }
}
