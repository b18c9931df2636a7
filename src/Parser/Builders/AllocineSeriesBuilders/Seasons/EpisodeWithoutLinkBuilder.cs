/*
 * Builds an Episode from an episode card that has no link, using only what the card shows: a
 * thumbnail, a title and a synopsis. The episode number comes from the SxxEyy code in the title,
 * and the name from the text after the first hyphen.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Common.Containers;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public class EpisodeWithoutLinkBuilder : IEpisodeWithoutLinkBuilder
    {
        private readonly IProviderLogger _logger;
        private readonly IEpisodeFactory _episodeFactory;

        public EpisodeWithoutLinkBuilder(IProviderLogger logger)
        {
            _logger = logger;
            _episodeFactory = UnityContainerCommon.GetContainer().Resolve<IEpisodeFactory>();
        }
        public Common.SharedObject.ESeries.Episode Build(HtmlNode node)
        {
            var episode = _episodeFactory.CreatEpisode();
            // Only data-src is read. The photo is added when it is non-empty and not already
            // present, with its height and width from GetHeigthWidthImage and the current time as
            // its date.
            var image =node.SelectSingleNode(".//*[contains(@class,'thumbnail')]//img")?.Attributes["data-src"]?.Value;
            if (episode.Photos == null)
            {
                episode.Photos =new System.Collections.Generic.List<PhotoWithPersons>();
            }
            if (!image.IsNullOrEmpty() && episode.Photos.All(a => a.Image != image))
            {
                var dims =image.GetHeigthWidthImage();
                episode.Photos.Add(new PhotoWithPersons() { Image =image, Height =dims.Item1, Width =dims.Item2, Date =System.DateTime.Now });
            }
            var title =node.SelectSingleNode(".//*[contains(@class,'meta-title')]//span").InnerText;
            // The position group takes the two digits after E, so "S01E05 - Pilot" gives Position
            // 5. With no match the group value is empty, so an error is logged and Position keeps
            // the value the factory gave it.
            var match = Regex.Match(title.Trim(), @"s*S[0-9]{2}E(?<position>[0-9]{2})s*");
            if (match.Groups["position"]?.Value.IsNullOrEmpty() == false)
            {
                episode.Position =int.Parse(match.Groups["position"].Value);
            }
            else
            {
                _logger.Error("Impossible to parse position of episode");
            }


            if (!title.IsNullOrEmpty())
            {
                // The split works on the untrimmed title, so "S01E05 - Pilot" gives Name " Pilot".
                // Only the text between the first and second hyphen is kept.
                var sp = title.Split(new[] { "-" }, System.StringSplitOptions.None);
                if (sp.Length > 1)
                {
                    episode.Name =sp[1];
                }
            }
            var synopsis =node.SelectSingleNode(".//*[contains(@class,'meta-body')]//*[contains(@class,'synopsis')]")?.InnerText;
            // Synopsis is assigned even when the node is missing, which leaves it null.
            episode.Synopsis =synopsis;
            return episode;
        }
    }
}
