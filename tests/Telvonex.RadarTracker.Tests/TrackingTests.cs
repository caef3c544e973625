/*
 * Checks the geometry of TrackerService against one unit at map pixel (100,100) facing 30 degrees
 * and mounted 10 m up, on a map where one pixel is 0.5 m. The expected values show east as a
 * bearing of 90 degrees and smaller Y as north. Pan is the target's bearing minus the unit's
 * direction, wrapped into plus or minus 180. Tilt comes from the height difference over the ground
 * distance. The optimal PTZ state aims between the points and widens its field of view to cover
 * them.
 */
using System.Collections.Generic;
using Telvonex.RadarTracker.Tracking;
using Xunit;

namespace Telvonex.RadarTracker.Tests
{
    public class TrackingTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so a test that changes unit.Direction
        /// does not affect the other tests.
        /// </summary>
        private readonly TrackerService trackerService = new TrackerService();
        private readonly Map map = new Map { Width = 400, Height = 400, Scale = 0.5 };
        private readonly TrackerUnit unit = new TrackerUnit { Location = new MapPoint(100, 100), Direction = 30, HeightOverGround = 10 };

        [Fact]
        public void PanTiltAndDistanceAreRelativeToTheUnitsLocationDirectionAndHeight()
        {
            var east = new MapPoint(200, 100);

            // East has bearing 90, so 90 - 30 gives 60; the 100 pixel gap times 0.5 gives 50 m;
            // atan(-10 / 50) gives -11.31 degrees.
            Assert.Equal(60, trackerService.CalculatePan(unit, east), 6);
            Assert.Equal(50, trackerService.CalculateDistanceMeter(map, unit, east), 6);
            Assert.Equal(-11.309932, trackerService.CalculateTilt(map, unit, east, 0), 5);
            Assert.Equal(0, trackerService.CalculateTilt(map, unit, east, 10), 6);
        }

        [Fact]
        public void PanWrapsIntoPlusMinus180()
        {
            unit.Direction = 170;

            // West has bearing 270, and 270 - 170 = 100 is already inside the plus or minus 180
            // range.
            Assert.Equal(100, trackerService.CalculatePan(unit, new MapPoint(0, 100)), 6);
        }

        [Fact]
        public void PolarCoordinateTranslatesOntoTheMapFromTheUnitsDirection()
        {
            // Adding pan 60 to direction 30 gives bearing 90, and 50 m / 0.5 gives 100 pixels
            // east.
            var point = trackerService.TranslatePolarCoordinateToMap(map, unit, new PolarCoordinate(60, 50));

            Assert.Equal(200, point.X);
            Assert.Equal(100, point.Y);
        }

        [Fact]
        public void OptimalPtzStateCentresBetweenPointsAndItsFovCoversTheirSpread()
        {
            var points = new List<MapPoint> { new MapPoint(200, 100), new MapPoint(100, 0) };
            var settings = new TrackingParameters { ObjectHeightMeters = 0, MinViewSizeMeters = 2, ViewSizeMarginMeters = 1 };

            trackerService.CalculateOptimalPtzState(map, unit, points, settings, out double pan, out double tilt, out double fov);

            // The points sit at pans -30 (north) and 60 (east), and their midpoint is 15.
            Assert.Equal(15, pan, 6);
            Assert.Equal(-11.309932, tilt, 5);
            Assert.True(fov > 90, "fov " + fov);
        }

        [Fact]
        public void OptimalPanTakesTheNarrowSpreadAcrossBehindTheUnit()
        {
            unit.Direction = 0;
            var points = new List<MapPoint> { new MapPoint(90, 200), new MapPoint(110, 200) };
            var settings = new TrackingParameters { ObjectHeightMeters = 0, MinViewSizeMeters = 2, ViewSizeMarginMeters = 1 };

            trackerService.CalculateOptimalPtzState(map, unit, points, settings, out double pan, out double tilt, out double fov);

            // The pans are about -174.3 and 174.3, so a plain average would give 0; aiming at 180
            // covers the 11 degree gap behind the unit instead.
            Assert.Equal(180, pan, 6);
            Assert.True(fov < 90, "fov " + fov);
        }
    }
}
