/*
 * An empty class: it declares no fields, properties or methods.
 */
namespace Telvonex.RadarTracker.Radar.Analytics
{
    public class GetConfigurationResponse
    {
    }
}
