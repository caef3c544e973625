using System;
using System.Drawing;

namespace Telvonex.RadarTracker.ObjectAnalysis
{
    /// <summary>
    /// An analytics object placed on a map, in map pixels.
    /// </summary>
    [Serializable]
    public class AnalyticsObject
    {
        public AnalyticsObject(int objectId, int x, int y, bool isGhost)
        {
            ObjectId = objectId;
            ObjectPos = new Point(x, y);
            IsGhost = isGhost;
        }

        public int ObjectId { get; set; }
        public Point ObjectPos { get; set; }

        /// <summary>
        /// True when the object stands inside an exclude area.
        /// </summary>
        public bool IsGhost { get; set; }
    }
}
