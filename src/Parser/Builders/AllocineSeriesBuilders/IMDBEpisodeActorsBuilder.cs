/*
 * Adds actors to an episode from an IMDb cast table. Only actors already in the season's actor
 * list are added, and the season's Actor object is reused, so an episode never gains an actor
 * unknown to its season. Rows with no name, with a name not found in the season, or with a
 * "(credit only)" role are skipped. Any exception in a row is logged and the loop moves to the
 * next row.
 */
using System.Collections.Generic;
using System.Linq;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using OpenQA.Selenium;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    
    
    public class IMDBEpisodeActorsBuilder : IEpisodeActorsBuilder
    {
        private readonly IProviderLogger _logger;
        public IMDBEpisodeActorsBuilder(IProviderLogger logger)
        {
            _logger = logger;
        }
        public void Build(HtmlNode node, Season season, Episode episode)
        {
            var actorNodes = node.SelectNodes("//table[contains(@class,'cast_list')]//tr");

            foreach (var actorNode in actorNodes)
            {
                try
                {
                    string actorName = actorNode.SelectSingleNode(".//td[2]//a")?.InnerText.InnerTextCleaner().Trim();
                    if(actorName.IsNullOrEmpty())
                        continue;
                    //ce code ne sert qu'à ajouter les acteurs qui font parti de la serie
                    if (season.Actors.All(a => a.FullName != actorName))
                        continue;
                    //what is the role of the actor ?
                    string role = actorNode.SelectSingleNode(".//td[4]")?.InnerText.InnerTextCleaner().Trim();
                    // The role is read from the fourth cell, so the actor link in the second cell
                    // and the role text sit in different columns of the same row.
                    if (role.Contains("(credit only)"))
                        continue;
                    // localActor is found by the same FullName test that passed above, and
                    // duplicates in the episode are checked by Id, so a rerun over the same page
                    // adds nothing new.
                    var localActor = season.Actors.FirstOrDefault(a => a.FullName == actorName);
                    if (episode.Actors == null)
                        episode.Actors = new List<Actor>();
                    if (episode.Actors.All(a => a.Id != localActor.Id))
                    {
                        _logger.Info($"add actor {localActor.FullName} in episode");
                        episode.Actors.Add(localActor);
                    }
                }
                catch (System.Exception exception)
                {
                    _logger.Error(exception.ToString());
                }
            }

        }
    }
}
