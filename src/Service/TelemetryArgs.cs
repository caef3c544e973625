/*
 * Serializable telemetry payload for one control group. Its PTZ camera and analytics object lists
 * stay null until they are assigned.
 */
using System;
using System.Collections.Generic;
using Telvonex.RadarTracker.ObjectAnalysis;
using Telvonex.RadarTracker.Ptz;

namespace Telvonex.RadarTracker.Service
{
    [Serializable]
    public class TelemetryArgs
    {
        public TelemetryArgs(Guid controlGroupId)
        {
            ControlGroupId = controlGroupId;
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public Guid ControlGroupId { get; private set; }
        public List<PtzCamera> PtzCameraList { get; set; }
        public List<AnalyticsObject> AnalyticsObjectList { get; set; }
    }
}
