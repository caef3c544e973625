using System;
using System.Collections.Generic;

namespace Telvonex.RadarTracker.ObjectAnalysis
{
    /// <summary>
    /// A polygon in the image coordinates of a center of gravity, -1 to 1 on both axes.
    /// </summary>
    public class PolygonPoints
    {
        public PolygonPoints()
        {
            PointList = new List<Tuple<double, double>>();
        }

        public List<Tuple<double, double>> PointList { get; set; }
    }
}
