/*
 * Holds a PTZ position as XML-serializable data: pan and tilt as a two-component vector and zoom
 * as a one-component vector, serialized as lowercase x and y attributes.
 */
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata.Ptz
{
    public class Position
    {
        #region Properties

        public Vector2D PanTilt { get; set; }

        public Vector1D Zoom { get; set; }

        #endregion Properties
    }

    public class Vector2D
    {
        [XmlAttribute(AttributeName = "x")]
        public double X { get; set; }
        [XmlAttribute(AttributeName = "y")]
        public double Y { get; set; }
    }

    public class Vector1D
    {
        [XmlAttribute(AttributeName = "x")]
        public double X { get; set; }
    }
}
