/*
 * JSON model of a radar channel: its id, whether it is active, and its rotation, each under a
 * lower-case key.
 */
using Newtonsoft.Json;

namespace Telvonex.RadarTracker.Radar.Analytics
{
    public class Channel
    {
        [JsonProperty("active")]
        public bool Active { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("rotation")]
        public int Rotation { get; set; }
    }
}
