/*
 * Serializable longitude and latitude pair, both held as doubles.
 */
using System;

namespace Telvonex.RadarTracker.Tracking
{
    [Serializable]
    public class GeoLocation
    {
        public double Long { get; set; }
        public double Lat { get; set; }
    }
}
