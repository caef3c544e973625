/*
 * Declares fetching a radar analytics configuration response from a device.
 */
using Telvonex.RadarTracker.Network;

namespace Telvonex.RadarTracker.Radar.Analytics
{
    public interface IRadarAnalyticsService
    {
        GetConfigurationResponse GetConfiguration(Device device);
    }
}
