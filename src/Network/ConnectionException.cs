/*
 * An exception with the usual constructor set: none, a message, a message with an inner exception,
 * and the serialization constructor that [Serializable] needs to rebuild it. The tests expect it
 * when a device cannot be reached.
 */
using System;
using System.Runtime.Serialization;

namespace Telvonex.RadarTracker.Network
{
    [Serializable]
    public class ConnectionException : Exception
    {
        public ConnectionException() { }
        public ConnectionException(string message) : base(message) { }
        public ConnectionException(string message, Exception inner) : base(message, inner) { }

        protected ConnectionException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
