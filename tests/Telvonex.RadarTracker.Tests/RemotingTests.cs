/*
 * Tests the remoting layer. Telemetry and status sent through a ClientConnection reach the
 * observer attached to RemoteClientCache as new objects, which shows that they were serialized
 * across the channel. This is what needs PtzCamera, TrackerUnit, Device, AnalyticsObject and
 * DeviceState to be serializable. RemoteServerCache hands each call to its attached observer,
 * together with the listener id registered earlier. Both observers record what they receive so
 * that the tests can check contents and order.
 */
using System;
using System.Collections.Generic;
using Telvonex.RadarTracker.Communication;
using Telvonex.RadarTracker.Network;
using Telvonex.RadarTracker.ObjectAnalysis;
using Telvonex.RadarTracker.Ptz;
using Telvonex.RadarTracker.Service;
using Telvonex.RadarTracker.Tracking;
using Xunit;

namespace Telvonex.RadarTracker.Tests
{
    public class RemotingTests
    {
        /// <summary>
        /// Records each call as its name and argument in call order. The filter getter only returns
        /// Guid.Empty.
        /// </summary>
        private class ServerObserver : IRemoteServerObserver
        {
            public List<string> Calls = new List<string>();

            public void SetListenerId(string listenerIdGuid)
            {
                Calls.Add("SetListenerId " + listenerIdGuid);
            }

            public void RefreshStates()
            {
                Calls.Add("RefreshStates");
            }

            public void RefreshControlGroup(Guid id)
            {
                Calls.Add("RefreshControlGroup " + id);
            }

            public void SetTelemetryControlGroupIdFilter(Guid id)
            {
                Calls.Add("SetTelemetryControlGroupIdFilter " + id);
            }

            public Guid GetTelemetryControlGroupIdFilter()
            {
                return Guid.Empty;
            }

            public void RemoveClient(string listenerIdGuid)
            {
                Calls.Add("RemoveClient " + listenerIdGuid);
            }
        }

        private class ClientObserver : IRemoteClientObserver
        {
            public List<object> Received = new List<object>();

            public void SendTelemetryData(TelemetryArgs teleArgs)
            {
                Received.Add(teleArgs);
            }

            public void SendStatusInfo(StateChangedArgs status)
            {
                Received.Add(status);
            }
        }

        [Fact]
        public void TelemetryAndStatusCrossTheIpcChannelToTheAttachedObserver()
        {
            var observer = new ClientObserver();
            RemoteClientCache.Attach(observer);
            RemoteClientCache.CreateInstance();
            // A new Guid in the id keeps this receiver apart from any other test or run.
            var serverId = "tracker-" + Guid.NewGuid();
            var connection = new ClientConnection();
            connection.CreateReceiver(serverId);

            // The observer is checked right after the sends, so each call has to be delivered
            // before it returns.
            var remote = connection.Connect(serverId);
            var groupId = Guid.NewGuid();
            var unit = new TrackerUnit { Location = new MapPoint(1, 2), Device = new Device { Address = "localhost" } };
            var telemetry = new TelemetryArgs(groupId)
            {
                PtzCameraList = new List<PtzCamera> { new PtzCamera(unit) { TargetPan = 12.5 } },
                AnalyticsObjectList = new List<AnalyticsObject> { new AnalyticsObject(7, 3, 4, true) },
            };
            var status = new StateChangedArgs(groupId, ControlGroupStatus.Tracking);
            status.DeviceStates.Add(new DeviceState());
            remote.SendTelemetryData(telemetry);
            remote.SendStatusInfo(status);

            Assert.Equal(2, observer.Received.Count);
            var receivedTelemetry = (TelemetryArgs)observer.Received[0];
            // A different instance with equal contents shows that the telemetry was serialized and
            // rebuilt on the way.
            Assert.NotSame(telemetry, receivedTelemetry);
            Assert.Equal(groupId, receivedTelemetry.ControlGroupId);
            Assert.Equal(12.5, receivedTelemetry.PtzCameraList[0].TargetPan);
            Assert.Equal("localhost", receivedTelemetry.PtzCameraList[0].TrackerUnit.Device.Address);
            Assert.Equal(7, receivedTelemetry.AnalyticsObjectList[0].ObjectId);
            var receivedStatus = (StateChangedArgs)observer.Received[1];
            Assert.Equal(ControlGroupStatus.Tracking, receivedStatus.ControlGroupStatus);
            Assert.Single(receivedStatus.DeviceStates);
        }
    
        [Fact]
        public void ServerCacheHandsCallsToItsObserverWithTheRegisteredListenerId()
        {
            var observer = new ServerObserver();
            RemoteServerCache.Attach(observer);
            var cache = RemoteServerCache.CreateInstance();
            var groupId = Guid.NewGuid();

            // The id registered here is the one that RemoveClient passes on, though it is called
            // with no argument.
            cache.RegisterRemoteReceiverCommunicationId("listener-1");
            cache.RefreshControlGroup(groupId);
            cache.RemoveClient();

            Assert.Equal(new[] { "SetListenerId listener-1", "RefreshControlGroup " + groupId, "RemoveClient listener-1" }, observer.Calls);
        }
    }
}
