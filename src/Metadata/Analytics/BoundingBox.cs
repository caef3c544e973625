/*
 * XML-serializable box whose four edges are written as left, top, right and bottom attributes
 * rather than as child elements.
 */
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata.Analytics
{
    public class BoundingBox
    {
        [XmlAttribute(AttributeName = "left")]
        public double Left { get; set; }
        [XmlAttribute(AttributeName = "top")]
        public double Top { get; set; }
        [XmlAttribute(AttributeName = "right")]
        public double Right { get; set; }
        [XmlAttribute(AttributeName = "bottom")]
        public double Bottom { get; set; }
    }
}
