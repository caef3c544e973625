namespace Telvonex.RadarTracker.Tracking
{
    public class Map
    {
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Meters per pixel.
        /// </summary>
        public double Scale { get; set; }
    }
}
