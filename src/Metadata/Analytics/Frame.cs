/*
 * One analytics frame: its UTC time as an XML attribute, and its objects, each serialized as an
 * Object element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata.Analytics
{
    public class Frame
    {
        [XmlAttribute]
        public DateTime UtcTime { get; set; }

        [XmlElement("Object")]
        public List<FrameObject> ObjectList { get; set; }
    }
}
