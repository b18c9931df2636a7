/*
 * Declares adding actors to an episode of a season from an HTML node.
 */
using Common.SharedObject.ESeries;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public interface IEpisodeActorsBuilder
    {
        void Build(HtmlNode node, Season season, Episode episode);
    }
}
