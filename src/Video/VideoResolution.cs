/*
 * An empty class: it declares no fields, properties or methods.
 */
namespace Telvonex.RadarTracker.Video
{
    public class VideoResolution
    {
    }
}
