/*
 * XML-serializable shape of an analytics object, made of a bounding box, a center of gravity and a
 * polygon.
 */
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
        /// <summary>
        /// Each point is written as its own Point element directly inside Polygon, with no wrapping
        /// list element.
        /// </summary>
        [XmlElement("Point")]
        public List<AnalyticsPoint> PointList { get; set; }
    }

    public class AnalyticsPoint
    {
        [XmlAttribute(AttributeName = "x")]
        public double X { get; set; }
        [XmlAttribute(AttributeName = "y")]
        public double Y { get; set; }
    }

    public class CenterOfGravity : AnalyticsPoint
    {
    }
}
