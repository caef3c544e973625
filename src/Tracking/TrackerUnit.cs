using Telvonex.RadarTracker.Network;
using System;
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Tracking
{
    [Serializable]
    public class TrackerUnit
    {
        /// <summary>
        /// Needed by XmlSerializer. All values start at type defaults, so Enabled is false until it
        /// is read from file.
        /// </summary>
        public TrackerUnit()
        {
        }

        public TrackerUnit(Device device, string videoPort, string name, TrackerUnitType trackerUnitType)
        {
            Device = device;
            VideoPort = videoPort;
            Name = name;
            TrackerUnitType = trackerUnitType;

            // Some default values if loaded from scratch (i.e. not from file).
            Enabled = true;
            IsConfigured = false;
            IsPtzSupported = false;
            // In meters, to match the meter-based target height in CalculateTilt.
            HeightOverGround = 4;
        }

        /// <summary>
        /// These XML names are part of the saved file format, so renaming them breaks reading
        /// existing files.
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public TrackerUnitType TrackerUnitType { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// If the status returns true, the supported status indicates
        /// that the device file is implemented according to the PTZDevice.xml spec.
        /// 
        /// The data implemented might still be incorrect, so the supperting
        /// PTC control might need to handle that. It also indicates the configuration
        /// has support for the device by using the resource PTZDevices.xml, but the
        /// file may not be implemented correctly.
        /// </summary>
        [XmlElement("PtzSupport")]
        public bool IsPtzSupported { get; set; }

        [XmlElement("Configured")]
        public bool IsConfigured { get; set; }

        /// <summary>
        /// Location in pixels in the map space.
        /// </summary>
        public MapPoint Location { get; set; }

        /// <summary>
        /// The GPS location is an optional value.
        /// </summary>
        public GeoLocation GeoLocation { get; set; }

        /// <summary>
        /// Degrees on the map. CalculatePan subtracts it to give pan relative to the unit.
        /// </summary>
        public double Direction { get; set; }

        public double HeightOverGround { get; set; }

        /// <summary>
        /// Degrees, used as the squint correction of tilt in CalculateOptimalPtzState.
        /// </summary>
        public double Pitch { get; set; }

        public double Roll { get; set; }

        public string VideoPort { get; set; }

        public Device Device { get; set; }
    }
}
