/*
 * Builds one news item from a page and makes sure it has an image. Build loads the page, hands the
 * parsed result to AllocineNewsBuilder and takes its News, then SetImage may add a picture
 * borrowed from the stored cinema entry of the first linked movie.
 */
using System.Linq;
using CineBot.Parser.Builders.EntityFactories;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.ENews;
using Evrifen.Service.Utilities;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public class AllocineCinemaNewsPageItemPartBuilder : GenericBuilder
    {
        public AllocineCinemaNewsPageItemPartBuilder(IWebDriver driver, string url) : base(driver, url)
        {
        }

        public Common.SharedObject.ENews.News News { get; private set; }

        public override void Build()
        {
            LoadPage();
            var allocineNewsBuilder = new AllocineNewsBuilder(PageResult, Url);
            allocineNewsBuilder.Build();
            News = allocineNewsBuilder.News;
            // Must run after News is assigned, because SetImage reads News.Images and News.Movies.
            SetImage();
        }

        private void SetImage()
        {
            // Only acts when the news has no image and links at least one movie; only the first
            // movie's link is looked up in the store.
            if (News.Images.Any() == false && News.Movies.Any())
            {
                var cinema = MongoContext.Instance.CinemaFactory.GetCinemaByUrl(News.Movies[0].Link);
                if (cinema != null)
                {
                    // Prefers the single Photo field; falls back to the first entry of Photos, and
                    // adds nothing if both are empty.
                    if (cinema.Photo.IsNullOrEmpty() == false)
                    {
                        News.Images.Add(cinema.Photo);
                    }
                    else if (cinema.Photos.Any())
                    {
                        News.Images.Add(cinema.Photos[0].Image);
                    }
                }
            }
        }
    }
}
