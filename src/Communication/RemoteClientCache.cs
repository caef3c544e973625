/*
 * Holds one shared instance and one static observer that telemetry and status messages are passed
 * on to. CreateInstance must run before GetInstance, which otherwise throws a RemotingException.
 * Attach must set an observer before either send method is called.
 */
namespace Telvonex.RadarTracker.Communication
{
    using System.Runtime.Remoting;
    using Telvonex.RadarTracker.Service;

    public class RemoteClientCache
    {
        private static RemoteClientCache instance;
        private static IRemoteClientObserver localObserver;

        private RemoteClientCache()
        {
        }

        public static void Attach(IRemoteClientObserver observer)
        {
            // Each call replaces the earlier observer, and that single observer serves every
            // caller.
            localObserver = observer;
        }

        public static RemoteClientCache CreateInstance()
        {
            if (instance == null)
            {
                instance = new RemoteClientCache();
            }

            return instance;
        }

        public static RemoteClientCache GetInstance()
        {
            if (instance == null)
            {
                throw new RemotingException("No remote client cache");
            }

            return instance;
        }

        public void SendTelemetryData(TelemetryArgs telemetry)
        {
            localObserver.SendTelemetryData(telemetry);
        }

        public void SendStatusInfo(StateChangedArgs status)
        {
            localObserver.SendStatusInfo(status);
        }
    }
}
