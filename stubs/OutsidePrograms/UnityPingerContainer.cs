// Stand-in for the outside site pinger (Evrifen.Latrico.Site.Pinger): its processor requests the
// site at the URL of the setting "pinger-url" and logs the answer.
using System;
using System.Configuration;
using System.Net.Http;
using NLog;
using Unity;

namespace Evrifen.Latrico.Site.Pinger
{
    public interface IPingerProcessor
    {
        void Process();
    }

    public class PingerProcessor : IPingerProcessor
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public void Process()
        {
            var url = ConfigurationManager.AppSettings["pinger-url"];
            Logger.Info($"pinger stand-in: GET {url}");
            using (var client = new HttpClient())
            {
                var response = client.GetAsync(url).Result;
                Logger.Info($"pinger stand-in: {url} answered {(int)response.StatusCode}");
            }
        }
    }

    public static class UnityPingerContainer
    {
        private static readonly Lazy<IUnityContainer> Container = new Lazy<IUnityContainer>(() =>
            new UnityContainer().RegisterType<IPingerProcessor, PingerProcessor>());

        public static IUnityContainer GetContainer()
        {
            return Container.Value;
        }
    }
}
