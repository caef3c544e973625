/*
 * Holds the one PolarCoordinate, with its angle and range, nested under a radar object element.
 */
namespace Telvonex.RadarTracker.Metadata.Analytics.RadarExtensions
{
    public class RadarObjectInfo
    {
        public PolarCoordinate PolarCoordinate { get; set; }
    }
}
