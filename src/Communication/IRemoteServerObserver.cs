/*
 * Server-side observer contract that handles listener ids, state and control-group refreshes, the
 * telemetry filter by control-group id, and client removal by listener id.
 */
using System;

namespace Telvonex.RadarTracker.Communication
{
    public interface IRemoteServerObserver
    {
        void SetListenerId(string listenerIdGuid);
        void RefreshStates();
        void RefreshControlGroup(Guid id);
        void SetTelemetryControlGroupIdFilter(Guid id);
        Guid GetTelemetryControlGroupIdFilter();
        void RemoveClient(string listenerIdGuid);
    }
}
