/*
 * Carries one object's id with its pan and tilt angles; the constructor sets all three, and all of
 * them stay writable.
 */
namespace Telvonex.RadarTracker.ObjectAnalysis
{
    public class AnalyticsAngleData
    {
        public AnalyticsAngleData(double panAngle, double tiltAngle, int objectId)
        {
            PanAngle = panAngle;
            ObjectId = objectId;
            TiltAngle = tiltAngle;
        }

        public int ObjectId { get; set; }
        public double PanAngle { get; set; }
        public double TiltAngle { get; set; }
    }
}
