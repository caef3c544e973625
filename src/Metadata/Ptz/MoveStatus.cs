/*
 * Pan-tilt or zoom movement state, written to XML as IDLE, MOVING or UNKNOWN.
 */
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata.Ptz
{
    public enum MoveStatus
    {
        /// <remarks/>
        [XmlEnum(Name = "IDLE")]
        Idle,

        /// <remarks/>
        [XmlEnum(Name = "MOVING")]
        Moving,

        /// <remarks/>
        [XmlEnum(Name = "UNKNOWN")]
        Unknown,
    }
}
