/*
 * Builds a setManualCalibrationPoint request whose params, serialized under the key params, pair a
 * normalized image point with a polar coordinate.
 */
using Newtonsoft.Json;
using Telvonex.RadarTracker.Tracking;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class SetManualCalibrationPointRequest : BaseRequest
    {
        public SetManualCalibrationPointRequest(NormalizedPoint point, PolarCoordinate coordinate)
            : base("setManualCalibrationPoint")
        {
            this.Params = new SetManualCalibrationPointRequestParams(point, coordinate);
        }

        [JsonProperty("params")]
        public SetManualCalibrationPointRequestParams Params { get; set; }
    }
}
