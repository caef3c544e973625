/*
 * Holds the radar object information attached to an object's appearance.
 */
using Telvonex.RadarTracker.Metadata.Analytics.RadarExtensions;

namespace Telvonex.RadarTracker.Metadata.Analytics
{
    public class AppearanceExtension
    {
        public RadarObjectInfo RadarObjectInfo { get; set; }
    }
}
