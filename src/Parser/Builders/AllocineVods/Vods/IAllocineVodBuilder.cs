/*
 * Declares a VOD build run through a driver, taking integer start and offset arguments.
 */
using OpenQA.Selenium;

namespace CineBot.Parser.Builders.AllocineVods.Vods
{
    public interface IAllocineVodBuilder
    {
        void Build(IWebDriver driver, int start, int offset);
    }
}
