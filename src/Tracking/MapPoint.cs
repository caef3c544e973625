using System;

namespace Telvonex.RadarTracker.Tracking
{
    /// <summary>
    /// A point on a map, in pixels.
    /// </summary>
    [Serializable]
    public class MapPoint
    {
        public MapPoint()
        {
        }

        public MapPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }
        public int Y { get; set; }
    }
}
