/*
 * Remoting endpoint whose two methods pass telemetry and status objects unchanged to the
 * RemoteClientCache singleton; as a MarshalByRefObject it is reached by reference from other
 * application domains.
 */
namespace Telvonex.RadarTracker.Communication
{
    using System;
    using Telvonex.RadarTracker.Service;

    public class RemoteClientObject : MarshalByRefObject, IRemoteClientObject
    {
        public void SendTelemetryData(TelemetryArgs telemetry)
        {
            RemoteClientCache.GetInstance().SendTelemetryData(telemetry);
        }

        public void SendStatusInfo(StateChangedArgs status)
        {
            RemoteClientCache.GetInstance().SendStatusInfo(status);
        }
    }
}
