namespace Telvonex.RadarTracker.Radar.Image
{
    /// <summary>
    /// A point in the radar image, in coordinates normalized to the image size.
    /// </summary>
    public class NormalizedPoint
    {
        public NormalizedPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}
