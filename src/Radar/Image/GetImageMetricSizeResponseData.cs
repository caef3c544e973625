/*
 * JSON response body carrying one number under the key value.
 */
using Newtonsoft.Json;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class GetImageMetricSizeResponseData
    {
        [JsonProperty("value")]
        public double Value { get; set; }
    }
}
