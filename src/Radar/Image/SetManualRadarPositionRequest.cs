/*
 * Builds a setManualRadarPosition request whose params, serialized under the key params, wrap the
 * given normalized point.
 */
using Newtonsoft.Json;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class SetManualRadarPositionRequest : BaseRequest
    {
        public SetManualRadarPositionRequest(NormalizedPoint point) : base("setManualRadarPosition")
        {
            this.Params = new SetManualRadarPositionRequestParams(point);
        }

        [JsonProperty("params")]
        public SetManualRadarPositionRequestParams Params { get; set; }
    }
}
