/*
 * XML configuration root holding a version number and a list of control groups.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Configuration
{
    public class Configuration
    {
        /// <summary>
        /// XmlSerializer runs the constructor first, so a file that lacks a Version element
        /// deserializes with this value.
        /// </summary>
        private static int configurationVersion = 1;

        public Configuration()
        {
            Version = configurationVersion;
            ControlGroups = new List<ControlGroup>();
        }

        public int Version { get; set; }

        [XmlArrayItem("ControlGroup")]
        public List<ControlGroup> ControlGroups { get; set; }
    }
}
