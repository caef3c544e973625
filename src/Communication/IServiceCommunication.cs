/*
 * Defines the service-side communication contract: registering a listener, pushing telemetry and
 * state changes outward, and raising events when the telemetry filter changes, a control group
 * refresh is requested, or all states are to be refreshed.
 */
using Telvonex.RadarTracker.Service;
using System;

namespace Telvonex.RadarTracker.Communication
{
    public delegate void TelemetryFilterChangedHandler(object sender, Guid guid);
    public delegate void RefreshGroupHandler(object sender, Guid guid);
    public delegate void RefreshStatesHandler();

    public interface IServiceCommunication
    {
        event TelemetryFilterChangedHandler OnTelemetryFilterChanged;
        event RefreshGroupHandler OnRefreshGroupHandler;
        event RefreshStatesHandler OnRefreshStatesHandler;

        void RegisterListener();
        void SendTelemetryData(TelemetryArgs teleArgs);
        void SendStatusInfo(StateChangedArgs status);
    }
}
