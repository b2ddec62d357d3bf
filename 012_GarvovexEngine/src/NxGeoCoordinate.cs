/*
 * Holds one latitude and longitude pair as doubles, exchanged as JSON under qLat and qLon, with no
 * range checks.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxGeoCoordinate: INxGeoCoordinate
    {
        private double _lat;
        private double _lon;

        [JsonProperty("qLat")]
        public double Lat { get => _lat; set => _lat = value; }

        [JsonProperty("qLon")]
        public double Lon { get => _lon; set => _lon = value; }
    }
}
