/*
 * Sizes in meters used when aiming a camera: object height, minimum view size and view margin.
 */
namespace Telvonex.RadarTracker.Tracking
{
    public class TrackingParameters
    {
        public double ObjectHeightMeters { get; set; }
        public double MinViewSizeMeters { get; set; }
        public double ViewSizeMarginMeters { get; set; }
    }
}
