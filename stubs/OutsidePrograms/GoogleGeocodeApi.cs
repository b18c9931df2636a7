// Stand-in for the outside geocoding library (GoogleApiLib.Geocode): asks the geocoding service at
// the URL of the setting "geocode-url" for the address and reads lat/lng from its JSON answer; an
// address the service does not know (any answer but 200) leaves Location null.
using System.Configuration;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using NLog;

namespace GoogleApiLib.Geocode
{
    public class GeocodeLocation
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class GoogleGeocodeApi
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly string _address;

        public GeocodeLocation Location { get; private set; }

        public GoogleGeocodeApi(string address)
        {
            _address = address;
        }

        public void SetLocation()
        {
            var url = $"{ConfigurationManager.AppSettings["geocode-url"]}?address={WebUtility.UrlEncode(_address)}";
            Logger.Info($"geocoding stand-in: GET {url}");
            using (var client = new HttpClient())
            {
                var response = client.GetAsync(url).Result;
                Logger.Info($"geocoding stand-in: '{_address}' answered {(int)response.StatusCode}");
                if (response.IsSuccessStatusCode)
                {
                    Location = JsonConvert.DeserializeObject<GeocodeLocation>(response.Content.ReadAsStringAsync().Result);
                }
            }
        }
    }
}
