/*
 * Serializable state-change payload for a control group identified by a Guid. Both constructors
 * start DeviceStates as an empty list, so callers can add entries without a null check. Only the
 * second constructor sets ControlGroupStatus; the first leaves it at its default.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Telvonex.RadarTracker.Ptz;
using Telvonex.RadarTracker.Radar;

namespace Telvonex.RadarTracker.Service
{
    [Serializable()]
    public class StateChangedArgs
    {
        public StateChangedArgs(Guid controlGroupId)
        {
            ControlGroupId = controlGroupId;
            DeviceStates = new List<DeviceState>();
        }

        public StateChangedArgs(Guid controlGroupId, ControlGroupStatus status)
        {
            ControlGroupId = controlGroupId;
            ControlGroupStatus = status;
            DeviceStates = new List<DeviceState>();
        }

        public Guid ControlGroupId { get; set; }
        public ControlGroupStatus ControlGroupStatus { get; set; }
        public List<DeviceState> DeviceStates { get; set; }
    }
}
