/*
 * Holds a serializable snapshot of a camera's pan, tilt, zoom, field of view and two timestamps.
 * It also keeps separate movement flags for pan-tilt and for zoom.
 */
using System;

namespace Telvonex.RadarTracker.Ptz
{
    /// <summary>
    /// The pan, tilt, zoom and movement state of a PTZ camera.
    /// </summary>
    [Serializable]
    public class PtzState
    {
        /// <summary>
        /// The timestamps stay at DateTime's default value here.
        /// </summary>
        public PtzState()
        {
            IsPanTiltMooving = false;
            IsZoomMooving = false;
            Pan = 0;
            Tilt = 0;
            Zoom = 0;
            FieldOfView = 0;
        }

        /// <summary>
        /// Copies every stored field, so the new instance can be changed without touching the
        /// source.
        /// </summary>
        public PtzState(PtzState ptzState)
        {
            RemoteTimestamp = ptzState.RemoteTimestamp;
            LocalTimestamp = ptzState.LocalTimestamp;
            IsPanTiltMooving = ptzState.IsPanTiltMooving;
            IsZoomMooving = ptzState.IsZoomMooving;
            Pan = ptzState.Pan;
            Tilt = ptzState.Tilt;
            Zoom = ptzState.Zoom;
            FieldOfView = ptzState.FieldOfView;
        }

        public DateTime RemoteTimestamp { get; set; }

        public DateTime LocalTimestamp { get; set; }

        public double Pan { get; set; }

        public double Tilt { get; set; }

        public double Zoom { get; set; }

        public double FieldOfView { get; set; }

        public bool IsPanTiltMooving { get; set; }

        public bool IsZoomMooving { get; set; }

        /// <summary>
        /// Computed rather than stored: true if either pan-tilt or zoom is moving.
        /// </summary>
        public bool IsMooving
        {
            get
            {
                return IsPanTiltMooving || IsZoomMooving;
            }
        }
    }
}
