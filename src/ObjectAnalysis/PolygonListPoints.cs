/*
 * Holds a list of polygons that starts empty on construction, so polygons can be added at once.
 */
using System.Collections.Generic;

namespace Telvonex.RadarTracker.ObjectAnalysis
{
    public class PolygonListPoints
    {
        public PolygonListPoints()
        {
            PolygonList = new List<PolygonPoints>();
        }

        public List<PolygonPoints> PolygonList { get; set; }
    }
}
