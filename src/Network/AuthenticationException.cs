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
    public class AuthenticationException : ConnectionException
    {
        public AuthenticationException() { }
        public AuthenticationException(string message) : base(message) { }
        public AuthenticationException(string message, Exception inner) : base(message, inner) { }

        protected AuthenticationException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
