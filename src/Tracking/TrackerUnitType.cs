/*
 * Lists the kinds of tracker unit.
 */
using System;

namespace Telvonex.RadarTracker.Tracking
{
    [Serializable]
    public enum TrackerUnitType
    {
        /// <summary>
        /// As the first member, this is the default value.
        /// </summary>
        Unknown,
        Radar,
        Camera
    }
}
