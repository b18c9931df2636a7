/*
 * Declares filling an entity's person photos from a URL, using a driver and a page loader.
 */
using Common.SharedObject.ESeries;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IEntityPhotoBuilder
    {
        void Build(IWebDriver driver, string url, IPageLoader loader, IEntityPersonPhotos entity);
    }
}
