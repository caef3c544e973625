/*
 * JSON response body carrying a calibration state under the key value.
 */
using Newtonsoft.Json;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class GetCalibrationStateResponseData
    {
        [JsonProperty("value")]
        public CalibrationState Value { get; set; }
    }
}
