using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata.Analytics
{
    public class Shape
    {
        public BoundingBox BoundingBox { get; set; }
        public CenterOfGravity CenterOfGravity { get; set; }
        public Polygon Polygon { get; set; }
    }

    public class Polygon
    {
        [XmlElement("Point")]
        public List<AnalyticsPoint> PointList { get; set; }
    }
}
