/*
 * Holds one analytics object as XML-serializable data: an id attribute, its appearance, a velocity
 * and a creation time. ToString builds a one-line summary of the id, center of gravity, velocity
 * and age.
 */
using System.Text;
using System;
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata.Analytics
{
    public class FrameObject
    {
        [XmlAttribute("ObjectId", Namespace = null)]
        public int ObjectId { get; set; }

        /// <summary>
        /// Child element to FrameObject
        /// </summary>
        public Appearance Appearance { get; set; }

        public double VelocityX { get; set; }
        public double VelocityY { get; set; }
        public DateTime CreationTime { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Object ID:{0} ", ObjectId);
            // Appearance, Shape and CenterOfGravity must all be set or this line throws; the
            // doubled braces print literal braces, giving output such as {0.5 -0.2}.
            sb.AppendFormat("CenterOfGravity: {{{0} {1}}} ", Appearance.Shape.CenterOfGravity.X, Appearance.Shape.CenterOfGravity.Y);
            sb.AppendFormat("Velocity: {{{0:0.000} {1:0.000}}} ", VelocityX, VelocityY);
            // Age is counted from CreationTime to the local DateTime.Now and printed to one
            // decimal second.
            sb.AppendFormat("Age: {0:0.0} ", (DateTime.Now - CreationTime).TotalSeconds);
            return sb.ToString();
        }
    }
}
