/*
 * Contract for delivering telemetry and state-change arguments to a remote client object.
 */
using Telvonex.RadarTracker.Service;

namespace Telvonex.RadarTracker.Communication
{
    public interface IRemoteClientObject
    {
        void SendTelemetryData(TelemetryArgs telemetry);

        void SendStatusInfo(StateChangedArgs status);
    }
}
