/*
 * Metadata container that holds a single PTZ status.
 */
namespace Telvonex.RadarTracker.Metadata.Ptz
{
    public class PTZStream
    {
        public PTZStatus PTZStatus { get; set; }
    }
}
