/*
 * Process-wide singleton that relays remote requests to one locally attached observer.
 * CreateInstance builds the single instance on first call, HasInstance tests for it, and
 * GetInstance throws a RemotingException until it exists. The observer sits in a static field, so
 * Attach may run before or after the instance is created, but it must run before any instance
 * method, since each one calls straight through to it.
 */
namespace Telvonex.RadarTracker.Communication
{
    using System;
    using System.Runtime.Remoting;

    public class RemoteServerCache
    {
        private static RemoteServerCache instance;
        private static IRemoteServerObserver localObserver;
        /// <summary>
        /// Stored by RegisterRemoteReceiverCommunicationId so RemoveClient can name this listener
        /// later; null until that call.
        /// </summary>
        private string listenerIdGuid;

        private RemoteServerCache()
        {
        }

        public static void Attach(IRemoteServerObserver observer)
        {
            localObserver = observer;
        }

        public static RemoteServerCache CreateInstance()
        {
            if (instance == null)
            {
                instance = new RemoteServerCache();
            }

            return instance;
        }

        public static bool HasInstance()
        {
            return (instance != null);
        }

        public static RemoteServerCache GetInstance()
        {
            if (instance == null)
            {
                throw new RemotingException("No remote server cache");
            }

            return instance;
        }

        public void RegisterRemoteReceiverCommunicationId(string listenerIdGuid)
        {
            this.listenerIdGuid = listenerIdGuid;
            localObserver.SetListenerId(listenerIdGuid);
        }

        /// <summary>
        /// Makes the same observer call as RefreshStates, once a status listener connects.
        /// </summary>
        public void StatusListenerConnected()
        {
            localObserver.RefreshStates();
        }

        public void SetTelemetryControlGroupIdFilter(Guid id)
        {
            localObserver.SetTelemetryControlGroupIdFilter(id);
        }

        public Guid GetTelemetryControlGroupIdFilter()
        {
            return localObserver.GetTelemetryControlGroupIdFilter();
        }

        public void RefreshControlGroup(Guid id)
        {
            localObserver.RefreshControlGroup(id);
        }

        public void RefreshStates()
        {
            localObserver.RefreshStates();
        }

        public void RemoveClient()
        {
            localObserver.RemoveClient(listenerIdGuid);
        }
    }
}
