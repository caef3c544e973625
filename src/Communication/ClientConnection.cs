/*
 * Sets up .NET Remoting over named-pipe IPC channels. CreateReceiver opens a channel whose port
 * name is the given server id and publishes one shared RemoteClientObject at "ClientListener".
 * Connect opens its own GUID-named channel and returns a proxy to that endpoint on the server's
 * port. Both register channels with a Low type-filter binary formatter and let the local Everyone
 * group connect. A Connect call only reaches a listener once CreateReceiver has run with the same
 * id in the serving process.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;

namespace Telvonex.RadarTracker.Communication
{
    public class ClientConnection
    {
        public RemoteClientObject Connect(string theServerId)
        {
            // A fresh GUID per call keeps channel names unique, since registering a second channel
            // under an existing name throws.
            string theChannelName = Guid.NewGuid().ToString();
            var binaryServerFormatterSinkProvider = new BinaryServerFormatterSinkProvider();
            binaryServerFormatterSinkProvider.TypeFilterLevel = TypeFilterLevel.Low;
            IDictionary props = new Hashtable();
            props["name"] = theChannelName;
            props["portName"] = theChannelName;
            props["authorizedGroup"] = GetAuthorizedGroupName();
            IpcChannel ipcChannel = new IpcChannel(props, null, binaryServerFormatterSinkProvider);
            // Mono's IpcChannel is not an ISecurableChannel: ask for security on .NET Framework only.
            ChannelServices.RegisterChannel(ipcChannel, Type.GetType("Mono.Runtime") == null);

            var remoteClientObject = (RemoteClientObject)Activator.GetObject(typeof(RemoteClientObject), "ipc://" + theServerId + "/ClientListener");
            return remoteClientObject;
        }

        public void CreateReceiver(string theServerId)
        {
            var binaryServerFormatterSinkProvider = new BinaryServerFormatterSinkProvider();
            binaryServerFormatterSinkProvider.TypeFilterLevel = TypeFilterLevel.Low;
            IDictionary props = new Hashtable();
            props["name"] = theServerId;
            props["portName"] = theServerId;
            props["authorizedGroup"] = GetAuthorizedGroupName();
            IpcChannel ipcChannel = new IpcChannel(props, null, binaryServerFormatterSinkProvider);
            // Mono's IpcChannel is not an ISecurableChannel: ask for security on .NET Framework only.
            ChannelServices.RegisterChannel(ipcChannel, Type.GetType("Mono.Runtime") == null);
            // Singleton mode sends every client call to one shared instance.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteClientObject), "ClientListener", WellKnownObjectMode.Singleton);
        }

        private string GetAuthorizedGroupName()
        {
            // The World SID is translated to an account name because authorizedGroup takes a name,
            // and that name varies with the system language.
            var sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            var worldNTAccount = sid.Translate(typeof(NTAccount)) as NTAccount;
            return worldNTAccount.Value;
        }
    }
}
