/*
 * Declares building a Video of a given VideoType from an HTML node.
 */
using Common.SharedObject;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public interface IVideoFilmBuilder
    {
        Video Build(HtmlNode node, VideoType videoType);
    }
}
