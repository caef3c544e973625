/*
 * Declares the geometry a tracker unit needs to aim at map points: pan, tilt, distance, and a
 * combined pan, tilt and field-of-view state covering several points.
 */
using System.Collections.Generic;

namespace Telvonex.RadarTracker.Tracking
{
    public interface ITrackerService
    {
        double CalculatePan(TrackerUnit trackerUnit, MapPoint target);
        double CalculateTilt(Map map, TrackerUnit trackerUnit, MapPoint target, double targetHeightMeters);
        double CalculateDistanceMeter(Map map, TrackerUnit trackerUnit, MapPoint target);
        /// <summary>
        /// Returns its three results through out parameters instead of a return value.
        /// </summary>
        void CalculateOptimalPtzState(Map map, TrackerUnit trackerUnit, IList<MapPoint> points,
            TrackingParameters settings, out double pan, out double tilt, out double fov);
        /// <summary>
        /// Converts a polar coordinate relative to the unit into a map point.
        /// </summary>
        MapPoint TranslatePolarCoordinateToMap(Map map, TrackerUnit trackerUnit, PolarCoordinate target);
    }
}
