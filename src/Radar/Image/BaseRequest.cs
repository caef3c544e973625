/*
 * Base of radar image requests; it serializes its method name as the JSON field method.
 */
using Newtonsoft.Json;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class BaseRequest
    {
        public BaseRequest(string method)
        {
            Method = method;
        }

        [JsonProperty("method")]
        public string Method { get; set; }
    }
}
