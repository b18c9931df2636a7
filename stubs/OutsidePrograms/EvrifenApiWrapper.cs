// Stand-in for the outside API wrapper (BotWakeful.Handler): sends the action to the API at the
// URL of the setting "evrifen-api-url" and logs the answer.
using System;
using System.Configuration;
using System.Net.Http;
using NLog;

namespace BotWakeful.Handler
{
    public class EvrifenApiWrapper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public void Action(string action)
        {
            var url = ConfigurationManager.AppSettings["evrifen-api-url"] + action;
            Logger.Info($"API wrapper stand-in: GET {url}");
            using (var client = new HttpClient())
            {
                var response = client.GetAsync(url).Result;
                Logger.Info($"API wrapper stand-in: {action} answered {(int)response.StatusCode}");
            }
        }
    }
}
