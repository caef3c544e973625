using Telvonex.RadarTracker.Metadata.Ptz;
using System;

namespace Telvonex.RadarTracker.Ptz
{
    /// <summary>
    /// Service for managing the <see cref="PtzState"/>.
    /// </summary>
    public class PtzStateService: IPtzStateService
    {
        /// <summary>
        /// Updates the an old PtzState to a new from a 
        /// new <see cref="PTZStatus"/>.
        /// </summary>
        /// <param name="oldPtzState">The old PtzState prior to the update.</param>
        /// <param name="newPtzStatus">The update information containing the new <see cref="PTZStatus"/>.</param>
        /// <returns>The updated <see cref="PtzState"/>.</returns>
        public PtzState UpdatePtzState(PtzState oldPtzState, PTZStatus newPtzStatus)
        {
            // A new instance is always returned and oldPtzState is never modified. A null old
            // state starts from zeros. newPtzStatus must not be null.
            PtzState updatePtzState;

            if (oldPtzState == null)
            {
                updatePtzState = new PtzState();
            }
            else
            {
                updatePtzState = new PtzState(oldPtzState);
            }            

            updatePtzState.RemoteTimestamp = newPtzStatus.UtcTime;
            // This is local clock time, unlike the device UTC time stored in RemoteTimestamp.
            updatePtzState.LocalTimestamp = DateTime.Now;

            var moveStatus = newPtzStatus.MoveStatus;
            // When the move or position parts are missing, the previous values are kept.
            if (moveStatus != null)
            {
                if (moveStatus.PanTilt != null)
                {
                    updatePtzState.IsPanTiltMooving = moveStatus.PanTilt == MoveStatus.Moving;
                }

                if (moveStatus.Zoom != null)
                {
                    updatePtzState.IsZoomMooving = moveStatus.Zoom == MoveStatus.Moving;
                }
            } //Else state not updated - no new information of moving or not.

            var position = newPtzStatus.Position;
            if (position != null)
            {
                if (position.PanTilt != null)
                {
                    // The two negations cancel, leaving 180 times the raw value: 0.5 gives 90
                    // degrees and -1 gives -180.
                    updatePtzState.Pan = -CalculatePanInDegrees(position.PanTilt.X);
                    updatePtzState.Tilt = -CalculateTiltInDegrees(position.PanTilt.Y);                    
                }

                if (position.Zoom != null)
                {
                    updatePtzState.Zoom = CalculateZoom(position.Zoom.X);
                }
            } // Else state not updated - no new information of pan, tilt or zoom.

            return updatePtzState;
        }

        /// <summary>
        /// Updates the an old PtzState to a new from a 
        /// new <see cref="PTZStatus"/>.
        /// </summary>
        /// <param name="oldPtzState">The old PtzState prior to the update.</param>
        /// <param name="newPtzStatus">The update information containing the new <see cref="PTZStatus"/>.</param>
        /// <param name="minFov">Known field of view when zoom = 0.</param>
        /// <param name="maxFov">Known field og view when zoom = 1.</param>
        /// <returns>The updated <see cref="PtzState"/>.</returns>
        public PtzState UpdatePtzState(PtzState oldPtzState, Metadata.Ptz.PTZStatus newPtzStatus, double minFov, double maxFov)
        {
            PtzState ptzState = this.UpdatePtzState(oldPtzState, newPtzStatus);

            // The 9999 factors cancel. Field of view falls from maxFov at zoom 0 to minFov at zoom
            // 1. Example: minFov 2, maxFov 60, zoom 0.5 gives a ratio of 30, then 0.5*29+1 = 15.5,
            // so fov = 60/15.5 ≈ 3.87.
            var normalizedZoom = ptzState.Zoom * 9999;
            var normalizedMin = 1;
            var normalizedMax = maxFov / minFov;
            var normalizedRange = normalizedMax - normalizedMin;

            double normalizedFov = normalizedZoom * normalizedRange / 9999 + normalizedMin;
            ptzState.FieldOfView = maxFov / normalizedFov;

            return ptzState;
        }

        #region Private

        private double CalculatePanInDegrees(double value)
        {
            return -180 * value; 
        }

        private double CalculateTiltInDegrees(double value)
        {
            return -180 * value; 
        }

        private double CalculateZoom(double value)
        {
            // 0-1, where 1 is fully zoomed in (val=9999)
            return value; 
        }

        #endregion Private.


    }
}
