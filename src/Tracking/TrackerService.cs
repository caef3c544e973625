using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvonex.RadarTracker.Tracking
{
    /// <summary>
    /// Service for calculation and transformation of pan, tilt and zoom coordinates.
    /// </summary>
    public class TrackerService : ITrackerService
    {
        #region Public methods

        /// <summary>
        /// Calculates pan in tracking unit coordinates.
        /// </summary>
        /// <param name="trackerUnit">Tracking unit which is assumed to be calculated from, it's position and direction has to be set in coordinates of a map.</param>
        /// <param name="target">The point of interest which is the target of the calculation.</param>
        /// <returns>Pan value as degrees (angle) with unit ZXY. Created from target coordinates.</returns>
        public double CalculatePan(TrackerUnit trackerUnit, MapPoint target)
        {
            // CalculateAngle gives a math angle, counterclockwise from +X with Y flipped. -angle +
            // 90 turns it into a clockwise angle from map up, and subtracting Direction makes it
            // relative to the unit. Example: unit at (0,0), target (10,0) gives angle 0 and pan
            // 90; with Direction 90 the result is 0.
            Double pan = -CalculateAngle(trackerUnit.Location, target) + 90;
            Double relPan = pan - trackerUnit.Direction;
            // The absolute pan lies in -90..270, so for Direction in 0..360 one wrap keeps the
            // result within -180..180.
            if (relPan > 180)
            {
                relPan -= 360;
            }
            else if (relPan < -180)
            {
                relPan += 360;
            }

            return relPan;
        }

        /// <summary>
        /// Calculates tilt in tracking unit coordinates.
        /// </summary>
        /// <param name="map">Map which contains the scale (meter per pixel).</param>
        /// <param name="trackerUnit">Tracking unit which is assumed to be calculated from, it's position, height over ground.</param>
        /// <param name="target">The point of interest which is the target of the calculation.</param>
        /// <param name="targetHeightMeters">The height of the target behaviour in meters.</param>
        /// <returns>Tilt value as degrees (angle) with unit ZXY. Created from target coordinates.</returns>
        public double CalculateTilt(Map map, TrackerUnit trackerUnit, MapPoint target, double targetHeightMeters)
        {
            double distanceMeters = CalculateDistanceMeter(map, trackerUnit, target);
            double heightDifference = trackerUnit.HeightOverGround - targetHeightMeters;            
            // Negative means looking down. Example: unit 4 m up, target center 1 m, 3 m away gives
            // atan2(-3, 3) = -45 degrees.
            return RadianToDegree(Math.Atan2(-heightDifference, distanceMeters));
        }

        /// <summary>
        /// Gets the distance between the tracking unit and the target in meters using coordinates from map, 
        /// where map is assumed to contain the scale if set, otherwise the distance is in pixels.
        /// </summary>
        /// <param name="map">Map which contains the scale (meter per pixel).</param>
        /// <param name="trackerUnit">Tracker unit which is assumed to be calculated from, it's position and direction has to be set in coordinates of a map.</param>
        /// <param name="target">The point of interest which is the target of the calculation.</param>
        /// <returns>Distance as meters (or in pixel if scaling has not been set for map).</returns>
        public double CalculateDistanceMeter(Map map, TrackerUnit trackerUnit, MapPoint target)
        {
            // Scale is meters per pixel, so 20 pixels at 0.5 gives 10 m.
            return map.Scale * CalculateDistance(trackerUnit.Location, target);
        }

        /// <summary>
        /// Calculates the optimal PTZ state (in tracking unit coordinates) in order to see all points from tracking unit.
        /// </summary>
        /// <param name="map">Map which contains the scale (meter per pixel) and rotation if set.</param>
        /// <param name="trackerUnit">Tracker unit which is assumed to be calculated from, it's position and direction has to be set in coordinates of a map.</param>
        /// <param name="points">The points of interest which are the targets of the PTZ angle, spread and zoom calculations.</param>
        /// <param name="settings">The settings of the tracker when calculating PTZ.</param>
        /// <param name="pan">Outgoing revised pan state.</param>
        /// <param name="tilt">Outgoing revised tilt state.</param>
        /// <param name="fov">Outgoing revised field of view.</param>
        public void CalculateOptimalPtzState(Map map, TrackerUnit trackerUnit, IList<MapPoint> points, TrackingParameters settings, out double pan, out double tilt, out double fov)
        {
            // points.First() throws InvalidOperationException on an empty list, so the Max and Min
            // calls below always have data.
            IList<double> panAngleCandidatesInDegrees = new List<double>();
            IList<double> tiltAngleCandidatesInDegrees = new List<double>();

            // One point is required
            points.First();

            // The closest point must be calculated since the dominant angle of the FOV depend on the distance to the point
            // I.e. for closest points the dominant angle will be the spread and for the furthest point the dominant angle
            // will be squint - for closest points it has to be visible on the same position as the furthest point.
            Double minDistancePixels = Double.MaxValue;
            foreach (MapPoint point in points)
            {
                // Tilt and pan candidates for spread and squint
                panAngleCandidatesInDegrees.Add(CalculatePan(trackerUnit, point));
                // Aims at half the object height, the middle of the object.
                tiltAngleCandidatesInDegrees.Add(CalculateTilt(map, trackerUnit, point, settings.ObjectHeightMeters / 2));

                // Closest point
                double distancePixels = CalculateDistance(trackerUnit.Location, point);
                if (distancePixels < minDistancePixels)
                {
                    minDistancePixels = distancePixels;
                }
            }

            // Minimum view size and view margin in pixels
            double minViewSizePixels = settings.MinViewSizeMeters / map.Scale;
            double viewSizeMarginPixels = settings.ViewSizeMarginMeters / map.Scale;

            // The angle
            double minViewFieldAngleDegree = 90 - RadianToDegree(Math.Atan2(minDistancePixels, minViewSizePixels));
            // For size s at distance d the angle is atan(s/d), and the closest point gives the
            // largest angle. Example: d 100 px and s 10 px give 5.71 degrees. The final fov is the
            // larger of the minimum view angle and the widest spread plus one margin angle per
            // side; spreads 20 and 8 with margin 2 give 24.
            double marginFieldAngleDegree = 90 - RadianToDegree(Math.Atan2(minDistancePixels, viewSizeMarginPixels));

            // Calculate angle and spread
            Double panSpread;
            pan = CalculatePanAndSpread(panAngleCandidatesInDegrees, out panSpread);
            Double tiltSpread;
            tilt = CalculateTiltAndSpread(tiltAngleCandidatesInDegrees, out tiltSpread);

            // Equation for squint adjusted tilt.
            var squint = -Math.Cos(DegreeToRadian(pan)) * trackerUnit.Pitch;
            // Pitch shifts tilt depending on pan. At pan 0 tilt drops by Pitch, at 90 it is
            // unchanged, and at 180 it rises by Pitch.
            tilt = tilt + squint;

            // Minimum FOV must contain pan spread, tilt spread and the minimum view area
            fov = Math.Max(minViewFieldAngleDegree, Math.Max(panSpread, tiltSpread) + 2 * marginFieldAngleDegree);
        }

        /// <summary>
        /// Translates the polar coordinate into a map.
        /// </summary>
        /// <param name="map">Map, where map is assumed to contain the scale (used if set, otherwise the distance is in pixels) and direction.</param>
        /// <param name="trackerUnit">Tracker unit which is assumed to be calculated from, it's location and direction has to be set in coordinates of a map.</param>
        /// <param name="target">Polar coordinate (angle and distance from tracker unit location).</param>
        /// <returns>The point on the map.</returns>
        public MapPoint TranslatePolarCoordinateToMap(Map map, TrackerUnit trackerUnit, PolarCoordinate target)
        {
            // Convert to pixels since map point calculation uses pixels
            double distance = target.Distance / map.Scale;
            // This is the inverse of CalculatePan: add Direction, convert back to a math angle and
            // flip Y. The int cast truncates toward zero. Example: Direction 0, angle 90, 10 m at
            // Scale 0.5 gives 20 pixels to the right of Location.
            double angle = target.Angle + trackerUnit.Direction;

            double angleRad = DegreeToRadian(-angle + 90);
            int x = (int)(distance * Math.Cos(angleRad));
            int y = (int)(distance * Math.Sin(angleRad));
            return new MapPoint(trackerUnit.Location.X + x, trackerUnit.Location.Y - y);
        }

        #endregion Public methods

        #region Calculations methods

        private double CalculatePanAndSpread(IList<double> angles, out double panSpread)
        {
            IList<double> mappedToPositiveDegreesList = new List<double>();
            foreach (var angle in angles)
            {
                mappedToPositiveDegreesList.Add(angle < 0 ? angle + 360 : angle);
            }

            // The first spread is the plain range. The second moves negative angles up by 360 so
            // that sets crossing ±180 stay narrow. Example: 170 and -170 give 340 versus 20, with
            // center 180. When the second wins, the returned pan lies in 0..360 and can exceed
            // 180.
            var spreadCandidate1 = angles.Max() - angles.Min();
            var spreadCandidate2 = mappedToPositiveDegreesList.Max() - mappedToPositiveDegreesList.Min();

            // Calculate the most narrow spread
            if (spreadCandidate2 < spreadCandidate1)
            {
                panSpread = spreadCandidate2;
                return mappedToPositiveDegreesList.Min() + panSpread / 2;
            }

            panSpread = spreadCandidate1;         
            return angles.Min() + panSpread / 2;            
        }

        /// <summary>
        /// Returns the midpoint of the extreme tilts; tilt has no wrap-around.
        /// </summary>
        private double CalculateTiltAndSpread(IList<double> angles, out double tiltSpread)
        {
            tiltSpread = angles.Max() - angles.Min();
            return angles.Min() + tiltSpread / 2;           
        }

        private double CalculateDistance(MapPoint point1, MapPoint point2)
        {
            MapPoint distanceP1P2 = new MapPoint(point2.X - point1.X, point2.Y - point1.Y);
            return Math.Sqrt(distanceP1P2.X * distanceP1P2.X + distanceP1P2.Y * distanceP1P2.Y);
        }

        private double CalculateScalarProjection(TrackerUnit trackerUnit, MapPoint point)
        {
            Double u = trackerUnit.Direction - 90;
            Double v = CalculateDistance(trackerUnit.Location, point);

            return v * Math.Cos(DegreeToRadian(u - 90));
        }

        /// <summary>
        /// The Y difference is reversed because map Y grows downward. The result lies in -180..180.
        /// </summary>
        private double CalculateAngle(MapPoint point1, MapPoint point2)
        {
            return RadianToDegree(Math.Atan2(point1.Y - point2.Y, point2.X - point1.X));
        }

        private double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        private double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        #endregion Calculations methods
    }
}
