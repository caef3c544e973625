using System;
using System.Collections.Generic;
using Telvonex.RadarTracker.Tracking;

namespace Telvonex.RadarTracker.Ptz
{
    /// <summary>
    /// A PTZ camera, the objects it tracks and the pan, tilt and field of view it targets.
    /// </summary>
    [Serializable]
    public class PtzCamera
    {
        public PtzCamera(TrackerUnit trackerUnit)
        {
            TrackerUnit = trackerUnit;
            TrackingObjectsIdList = new List<int>();
        }

        public TrackerUnit TrackerUnit { get; set; }

        public List<int> TrackingObjectsIdList { get; private set; }

        public int CurrentSpawnObject { get; set; }

        public double TargetPan { get; set; }

        public double TargetTilt { get; set; }

        public double TargetFov { get; set; }
    }
}
