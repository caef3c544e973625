/*
 * Wraps a device error in an exception whose message combines the error text and code, for example
 * "Busy (Code: 3)".
 */
using System;

namespace Telvonex.RadarTracker.Radar.Image
{
    [Serializable]
    public class RadarImageException : Exception
    {
        public RadarImageException(ResponseError error) 
            : base(string.Format("{0} (Code: {1})", error.Message, error.Code))
        {
        }
    }
}
