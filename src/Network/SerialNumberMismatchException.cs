/*
 * Exception with a default constructor and a message constructor, both passed to Exception.
 */
using System;

namespace Telvonex.RadarTracker.Network
{
    public class SerialNumberMismatchException : Exception
    {
        public SerialNumberMismatchException() : base() { }
        public SerialNumberMismatchException(string message) : base(message) { }
    }
}
