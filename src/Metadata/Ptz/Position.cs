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
}
