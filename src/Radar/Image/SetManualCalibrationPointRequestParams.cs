/*
 * JSON request parameters that pair a normalized image point with a polar coordinate. The values
 * are copied once, in the constructor, and sent under snake-case keys.
 */
using Telvonex.RadarTracker.Tracking;
using Newtonsoft.Json;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class SetManualCalibrationPointRequestParams
    {
        public SetManualCalibrationPointRequestParams(NormalizedPoint point, PolarCoordinate coordinate)
        {
            PositionX = point.X;
            PositionY = point.Y;
            // Distance is sent under the key range, and the angle is sent unchanged, so both keep
            // the units of PolarCoordinate.
            Range = coordinate.Distance;
            Angle = coordinate.Angle;
        }

        [JsonProperty("x_pos")]
        public double PositionX { get; set; }

        [JsonProperty("y_pos")]
        public double PositionY { get; set; }

        [JsonProperty("range")]
        public double Range { get; set; }

        [JsonProperty("angle")]
        public double Angle { get; set; }
    }
}
