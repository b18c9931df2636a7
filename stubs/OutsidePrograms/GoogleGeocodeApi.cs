// Stand-in for the outside geocoding library (GoogleApiLib.Geocode): the geocoding service is not
// reachable here, so it logs the address and finds no location.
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
            Logger.Info($"geocoding stand-in asked for '{_address}': no location");
        }
    }
}
