/*
 * Holds the target frame rate, compression level and maximum frame height. The parameterless
 * constructor fills these with -1, -1 and int.MaxValue, and the other constructor takes all three
 * as given.
 */
namespace Telvonex.RadarTracker.Configuration
{
    public class VideoParameters
    {
        public VideoParameters()
        {
            TargetFps = -1;
            VideoCompressionLevel = -1;
            MaximumFrameHeight = int.MaxValue;
        }

        public VideoParameters(int targetFps, int videoCompressionLevel, int maximumFrameHeight)
        {
            TargetFps = targetFps;
            VideoCompressionLevel = videoCompressionLevel;
            MaximumFrameHeight = maximumFrameHeight;
        }

        public int TargetFps { get; set; }

        public int VideoCompressionLevel { get; set; }

        public int MaximumFrameHeight { get; set; }
    }
}
