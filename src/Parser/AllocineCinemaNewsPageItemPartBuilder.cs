/*
 * Loads one news article page, parses it through NewsFactory and exposes the result as News. When
 * the page yields no image, it borrows a picture from the first linked movie found in the stored
 * cinema data.
 */
using System.Linq;
using CineBot.Parser.Builders.EntityFactories;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.ENews;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;

namespace CineBot.Parser
{
    public class AllocineCinemaNewsPageItemPartBuilder : GenericBuilder
    {
        public News News { get; private set; }

        public AllocineCinemaNewsPageItemPartBuilder(IWebDriver driver, string url) : base(driver, url)
        {

        }

        public override void Build()
        {
            LoadPage();
            
                var factory = new NewsFactory(PageResult, Url);

                factory.Build();

                News = factory.News;

                SetImage();    
          
        }

        private void SetImage()
        {
            // Runs only when NewsFactory stopped before adding an image and at least one movie
            // link was found.
            if (!News.Images.Any() && News.Movies.Any())
            {
                // Only the first movie is tried; if it is not stored, the news keeps no image.
                var movie = MongoContext.Instance.CinemaFactory.GetCinemaByUrl(News.Movies[0].Link);

                if (movie != null)
                {
                    // The single Photo is preferred, and the first entry of Photos is the
                    // fallback.
                    if (!string.IsNullOrEmpty(movie.Photo))
                    {
                        News.Images.Add(movie.Photo);
                    }
                    else if (movie.Photos.Any())
                    {
                        News.Images.Add(movie.Photos[0].Image);
                    }
                }
            }
        }
    }
}
