/*
 * Defines status values for control groups and devices, handler signatures for state-change and
 * telemetry events, and a disposable service interface. That interface raises those events,
 * accepts refresh requests and holds a telemetry filter by control-group id.
 */
using System;

namespace Telvonex.RadarTracker.Service
{
    [Serializable]
    public enum ControlGroupStatus
    {
        Unknown,
        NotConfigured,
        Disabled,
        Idle,
        Tracking,
        Error,
        Removed
    }

    [Serializable]
    public enum DeviceStatus
    {
        Unknown,
        NotConfigured,
        Starting,
        Disabled,
        Idle,
        Active,
        Passive,
        NoContact,
        AccessDenied,
        Error
    }

    public delegate void StateChangedHandler(object sender, StateChangedArgs e);

    public delegate void TelemetryHandler(object sender, TelemetryArgs e);

    public interface IServiceControl : IDisposable
    {
        event TelemetryHandler OnTelemetry;        

        event StateChangedHandler OnStateChanged;

        Guid TelemetryControlGroupIdFilter { get; set; }

        void RefreshControlGroup(Guid id);

        void RefreshStates();
    }
}
