namespace Telvonex.RadarTracker.ObjectAnalysis
{
    /// <summary>
    /// Pan, tilt and distance from a tracking camera to an analytics object.
    /// </summary>
    public class ObjectTrackingData : AnalyticsAngleData
    {
        /// <summary>
        /// The base constructor takes pan, tilt and id in another order than this one, so keep the
        /// arguments matched by name.
        /// </summary>
        public ObjectTrackingData(int objectId, double panAngle, double tiltAngle, double distanceMeters, bool isGhost)
            : base(panAngle, tiltAngle, objectId)
        {
            DistanceMeters = distanceMeters;
            IsGhost = isGhost;
        }

        public double DistanceMeters { get; set; }
        public bool IsGhost { get; set; }

        /// <summary>
        /// Set once the object has been considered for tracking.
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Set when the camera tracked this object as its target on the last update.
        /// </summary>
        public bool SpawnObject { get; set; }
    }
}
