using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata.Analytics
{
    /// <summary>
    /// Holds the single Frame that a metadata stream carries in its analytics section.
    /// </summary>
    public class VideoAnalytics
    {
        #region Properties
        /// <summary>
        /// Child element to VideoAnalytics
        /// </summary>
        public Frame Frame { get; set; }

        #endregion Properties
    }
}
