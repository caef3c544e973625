/*
 * Pairs a Shape with an extension object serialized under the element name "Extension".
 */
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata.Analytics
{
    public class Appearance
    {
        public Shape Shape { get; set; }

        [XmlElement("Extension")]
        public AppearanceExtension AppearanceExtension { get; set; }
    }
}
