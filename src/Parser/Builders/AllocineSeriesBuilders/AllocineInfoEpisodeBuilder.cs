/*
 * Fills an episode's name, position, broadcast date and synopsis from an episode page node that is
 * already loaded. Each field comes from an XPath match followed by a regular expression on the
 * cleaned text. The steps run in a fixed order with early returns: a missing title stops all
 * filling, a missing date block leaves the synopsis unset, and a missing header or synopsis node
 * leaves only the synopsis unset. The XPaths start with "//", so they search the whole document
 * the node belongs to, not only the node's subtree.
 */
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;
using System;
using System.Text.RegularExpressions;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineInfoEpisodeBuilder : IItemEpisodeBuilder
    {
        private readonly IProviderLogger _logger;

        public AllocineInfoEpisodeBuilder(IProviderLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null node or a null episode before any field is
        /// touched.
        /// </summary>
        public void Build(IWebDriver driver, HtmlNode node, Episode episode, string url)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            if (episode == null)
            {
                throw new ArgumentNullException(nameof(episode));
            }


            var title =
                    node.SelectSingleNode(
                        "//main//section[contains(@class,'episode-title')]//div[contains(@class,'titlebar-title')]")?.InnerText.InnerTextCleaner();

            if (Utility.IsNullOrEmpty(title))
            {
                _logger.Error($"Pattern //main//section[contains(@class,'episode-title')]//div[contains(@class,'titlebar-title')] does longer match with this page {url}");
                return;
            }

            // The name is the text after the first " - ". For example "S01E03 - Pilot" gives
            // "Pilot", and "S01E04 - Pilot - Part 2" gives "Pilot - Part 2".
            var sentence = Regex.Match(title.Trim(), @"s*.+? - (?<sentence>s*.+)");
            if (sentence.Groups["sentence"] != null && !Utility.IsNullOrEmpty(sentence.Groups["sentence"].Value))
            {
                episode.Name = sentence.Groups["sentence"].Value;
            }
            else
            {
                _logger.Error("Impossible to parse name of episode");
            }


            // The two digits after "E" become the position, so "S01E03 - Pilot" gives 3. The
            // season digits are matched but not stored.
            var position = Regex.Match(title.Trim(), @"s*S[0-9]{2}E(?<position>[0-9]{2})s*.+");
            if (position.Groups["position"] != null && !Utility.IsNullOrEmpty(position.Groups["position"].Value))
            {
                episode.Position = int.Parse(position.Groups["position"].Value);
            }
            else
            {
                _logger.Error("Impossible to parse position of episode");
            }


            var dateNode = node.SelectSingleNode("//main//div[contains(@class,'titlebar-article')]");

            if (dateNode == null)
            {
                _logger.Error($"Pattern //main//div[contains(@class,'titlebar-article')] does longer match with this page {url}");
                return;
            }

            // The greedy leading .* makes the last dd/mm/yyyy group in the text win when several
            // appear. With no date, the broadcast date is left as it was and nothing is logged.
            var date = Regex.Match(dateNode.InnerText.InnerTextCleaner().Trim(), @".*(?<date>[0-9]{2}\/[0-9]{2}\/[0-9]{4})");

            if (date.Groups["date"] != null && !Utility.IsNullOrEmpty(date.Groups["date"].Value))
            {
                // The fr-FR culture reads the first two digits as the day and the next two as the
                // month.
                episode.BroadcastDate = DateTime.Parse(date.Groups["date"].Value, System.Globalization.CultureInfo.CreateSpecificCulture("fr-FR"));
            }

            var section =
                node.SelectSingleNode("//main//div[contains(@class,'header-episode')]");

            if (section == null)
            {
                _logger.Error($"Pattern //main//div[contains(@class,'header-episode')] does longer match with this page {url}");
                return;
            }

            var synopsisNode =
                section.SelectSingleNode(".//div[contains(@class, 'episode-synopsis')]//*[contains(@class,'txt')]");
            if (synopsisNode == null)
            {
                _logger.Error($"Pattern .//div[contains(@class, 'episode-synopsis')]//*[contains(@class,'txt')] does longer match with this page {url}");
                return;
            }
            var synopsis = synopsisNode.InnerText.InnerTextCleaner().Trim();
            // The site's fixed sentence for a missing synopsis is stored as the marker "[vide]",
            // and any other text is stored trimmed.
            episode.Synopsis = synopsis == "Nous n'avons pas encore de synopsis disponible pour cet épisode" ? "[vide]" : synopsis;
        }
    }
}
