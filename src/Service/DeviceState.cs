/*
 * Has no members. [Serializable] lets instances cross serialization as empty objects.
 */
using System;

namespace Telvonex.RadarTracker.Service
{
    [Serializable]
    public class DeviceState
    {
    }
}
