/*
 * Observer contract that receives telemetry and state-change arguments on the client side.
 */
using Telvonex.RadarTracker.Service;

namespace Telvonex.RadarTracker.Communication
{
    public interface IRemoteClientObserver
    {
        void SendTelemetryData(TelemetryArgs teleArgs);

        void SendStatusInfo(StateChangedArgs status);
    }
}
