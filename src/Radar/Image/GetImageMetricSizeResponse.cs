/*
 * Response to an image metric size request, with its result under the JSON field data.
 */
using Newtonsoft.Json;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class GetImageMetricSizeResponse : BaseResponse
    {
        [JsonProperty("data")]
        public GetImageMetricSizeResponseData Data { get; set; }
    }
}
