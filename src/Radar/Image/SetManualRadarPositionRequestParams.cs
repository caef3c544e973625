/*
 * Copies a normalized point into the JSON fields x_pos and y_pos at construction, so later changes
 * to the point are not seen.
 */
using Newtonsoft.Json;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class SetManualRadarPositionRequestParams
    {
        public SetManualRadarPositionRequestParams(NormalizedPoint point)
        {
            PositionX = point.X;
            PositionY = point.Y;
        }

        [JsonProperty("x_pos")]
        public double PositionX { get; set; }

        [JsonProperty("y_pos")]
        public double PositionY { get; set; }
    }
}
