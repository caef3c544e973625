namespace Telvonex.RadarTracker.Metadata.Ptz
{
    public class UtcTime
    {
    }

    public class PTZMoveStatus
    {
        public MoveStatus? PanTilt { get; set; }

        public MoveStatus? Zoom { get; set; }
    }
}
