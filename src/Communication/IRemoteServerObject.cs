/*
 * Remote server contract with a telemetry filter by control-group id, listener registration, group
 * refresh and client removal.
 */
using System;

namespace Telvonex.RadarTracker.Communication
{
    public interface IRemoteServerObject
    {
        Guid TelemetryControlGroupIdFilter { get; set; }

        void RegisterRemoteReceiverCommunicationId(string idGuid);

        void RefreshControlGroup(Guid id);

        void RemoveClient();
    }
}
