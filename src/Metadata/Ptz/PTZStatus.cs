/*
 * PTZ status: a position, nullable pan-tilt and zoom move states, and a UTC timestamp.
 */
using System;

namespace Telvonex.RadarTracker.Metadata.Ptz
{
    public class PTZStatus
    {
        public Position Position { get; set; }

        public PTZMoveStatus MoveStatus { get; set; }

        public DateTime UtcTime { get; set; }
    }

    public class UtcTime
    {
    }

    public class PTZMoveStatus
    {
        public MoveStatus? PanTilt { get; set; }

        public MoveStatus? Zoom { get; set; }
    }
}
