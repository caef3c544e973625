/*
 * Settings for simulated objects. The defaults are disabled, two to four objects, and a top
 * velocity of 0.25.
 */
using System.Drawing;

namespace Telvonex.RadarTracker.Configuration
{
    public class SimulationParameters
    {
        public SimulationParameters()
        {
            Enable = false;
            SimulationFile = " ";
            MinNumObjects = 2;
            MaxNumObjects = 4;
            MaxVelocity = 0.25;
            // Location and size default to 0.2 and 0.8 on each axis, so the area spans 0.2 to 1.0.
            ObjectAreaLocation = new PointF(0.2f, 0.2f);
            ObjectAreaSize = new SizeF(0.8f, 0.8f);
        }

        public bool Enable { get; set; }
        public string SimulationFile { get; set; }
        public int MinNumObjects { get; set; }
        public int MaxNumObjects { get; set; }
        public double MaxVelocity { get; set; }
        public PointF ObjectAreaLocation { get; set; }
        public SizeF ObjectAreaSize { get; set; }
    }
}
