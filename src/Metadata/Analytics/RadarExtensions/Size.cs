/*
 * XML-serializable size whose value is written as attribute m.
 */
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata.Analytics.RadarExtensions
{
    public class Size
    {
        [XmlAttribute(AttributeName = "m")]
        public double Value { get; set; }
    }
}
