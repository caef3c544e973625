/*
 * Serializable ConnectionException subtype with the usual constructors. The protected
 * serialization constructor lets the exception be rebuilt when it is deserialized, for example
 * across remoting.
 */
using System;
using System.Runtime.Serialization;

namespace Telvonex.RadarTracker.Network
{
    [Serializable]
    public class RedirectionException : ConnectionException
    {
        public RedirectionException() { }
        public RedirectionException(string message) : base(message) { }
        public RedirectionException(string message, Exception inner) : base(message, inner) { }

        protected RedirectionException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
