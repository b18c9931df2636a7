/*
 * Declares building an Episode from a single HTML node, with no driver or URL.
 */
using Common.SharedObject.ESeries;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public interface IEpisodeWithoutLinkBuilder
    {
        Episode Build(HtmlNode node);
    }
}
