using Telvonex.RadarTracker.Metadata.Analytics;
using Telvonex.RadarTracker.Metadata.Ptz;

namespace Telvonex.RadarTracker.Metadata
{
    /// <summary>
    /// The root element of an ONVIF metadata stream.
    /// </summary>
    public class MetadataStream
    {
        public VideoAnalytics VideoAnalytics { get; set; }

        public PTZStream PTZ { get; set; }
    }
}
