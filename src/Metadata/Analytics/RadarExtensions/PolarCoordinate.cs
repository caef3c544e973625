/*
 * Carries an angle and a range that XmlSerializer reads from and writes to the XML attributes
 * "angle" and "range".
 */
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata.Analytics.RadarExtensions
{
    public class PolarCoordinate
    {
        [XmlAttribute(AttributeName = "angle")]
        public double Angle { get; set; }
        [XmlAttribute(AttributeName = "range")]
        public double Range { get; set; }
    }
}
