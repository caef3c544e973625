/*
 * Calibration-state reply whose payload is read from the JSON "data" property, alongside
 * BaseResponse's fields.
 */
using Newtonsoft.Json;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class GetCalibrationStateResponse : BaseResponse
    {
        [JsonProperty("data")]
        public GetCalibrationStateResponseData Data { get; set; }
    }
}
