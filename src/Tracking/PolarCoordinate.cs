namespace Telvonex.RadarTracker.Tracking
{
    /// <summary>
    /// Angle in degrees and distance in meters from a tracker unit.
    /// </summary>
    public class PolarCoordinate
    {
        public PolarCoordinate(double angle, double distance)
        {
            Angle = angle;
            Distance = distance;
        }

        public double Angle { get; set; }
        public double Distance { get; set; }
    }
}
