/*
 * Tests how ObjectAnalyticsService places ONVIF objects on a native map and on a custom map, and
 * how UpdateTrackingCamera picks targets for a PTZ camera. xUnit builds a new instance for each
 * test, so changes to unit or camera stay inside one test. The camera tests share the three-object
 * fixture and vary the starting pan, the ids that other cameras track and the largest field angle
 * allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvonex.RadarTracker.ObjectAnalysis;
using Telvonex.RadarTracker.Ptz;
using Telvonex.RadarTracker.Tracking;
using Xunit;

namespace Telvonex.RadarTracker.Tests
{
    public class ObjectAnalyticsTests
    {
        private readonly ObjectAnalyticsService service = new ObjectAnalyticsService();
        /// <summary>
        /// At 0.5 m a pixel, 100 pixels are 50 m.
        /// </summary>
        private readonly Map map = new Map { Width = 400, Height = 400, Scale = 0.5 };
        private readonly TrackerUnit unit = new TrackerUnit { Location = new MapPoint(100, 100), HeightOverGround = 10 };
        private readonly TrackingParameters settings = new TrackingParameters { ObjectHeightMeters = 2, MinViewSizeMeters = 2, ViewSizeMarginMeters = 1 };

        /// <summary>
        /// Seen from the unit: 1 at pan 90, 2 at pan 0 and 3 at pan 5.7, all about 50 m away.
        /// </summary>
        private readonly List<AnalyticsObject> objects = new List<AnalyticsObject> { new AnalyticsObject(1, 200, 100, false), new AnalyticsObject(2, 100, 0, false), new AnalyticsObject(3, 110, 0, false) };

        [Fact]
        public void NativeMapPlacesCentresOfGravityAndMarksObjectsInExcludeAreasAsGhosts()
        {
            var excludeArea = new PolygonPoints();
            // In centre-of-gravity coordinates this square covers x 0..1 and y -1..0, the lower
            // right quarter of the image.
            excludeArea.PointList.AddRange(new[] { Tuple.Create(0.0, 0.0), Tuple.Create(1.0, 0.0), Tuple.Create(1.0, -1.0), Tuple.Create(0.0, -1.0) });
            var excludeAreas = new PolygonListPoints();
            excludeAreas.PolygonList.Add(excludeArea);

            // Native map 400×200: object 3 at (0.5, -0.25) gives x = (0.5+1)/2·400 = 300 and y =
            // (1+0.25)/2·200 = 125. Object 4 at (-0.5, 0.5) gives (100, 50). Only object 3 lies in
            // the exclude square.
            var mapObjects = service.GetAnalyticsObjectsToNativeMap(MetadataTests.Read(MetadataTests.OnvifText), new Map { Width = 400, Height = 200 }, excludeAreas);

            Assert.Equal(2, mapObjects.Count);
            Assert.Equal(new System.Drawing.Point(300, 125), mapObjects[0].ObjectPos);
            Assert.True(mapObjects[0].IsGhost);
            Assert.Equal(new System.Drawing.Point(100, 50), mapObjects[1].ObjectPos);
            Assert.False(mapObjects[1].IsGhost);
        }

        [Fact]
        public void CustomMapPlacesRadarObjectsFromTheirPolarCoordinateAndSkipsOthers()
        {
            // Object 3's radar angle of 60° plus this 30° gives a bearing of 90°. Its 50 m range
            // is 100 px at 0.5 m a pixel, which puts it at (200,100). Object 4 has no radar
            // extension and is left out. A null exclude list means that no object is a ghost.
            unit.Direction = 30;

            var radarObject = Assert.Single(service.GetAnalyticsObjectsToCustomMap(MetadataTests.Read(MetadataTests.OnvifText), unit, map, null));
            Assert.Equal(3, radarObject.ObjectId);
            Assert.Equal(new System.Drawing.Point(200, 100), radarObject.ObjectPos);
            Assert.False(radarObject.IsGhost);
        }

        [Fact]
        public void CameraTracksTheObjectNearestItsPanAndKeepsItAsSpawnObject()
        {
            var camera = new PtzCamera(unit);

            // Pan 80 is nearest object 1 at 90°, not object 2 at 0° or object 3 at 5.7°. The field
            // limit of 30° leaves room for object 1 alone.
            var tracked = service.UpdateTrackingCamera(map, objects, camera, new PtzState { Pan = 80 }, new List<int>(), settings, 30);

            Assert.Equal(new[] { 1 }, tracked);
            Assert.Equal(1, camera.CurrentSpawnObject);
            Assert.Equal(90, camera.TargetPan, 6);
            // 9 m is the 10 m unit height less half the 2 m object height, so 9 m of drop over 50
            // m gives the tilt.
            Assert.Equal(-Math.Atan2(9, 50) * 180 / Math.PI, camera.TargetTilt, 6);
            // 90 − atan2(50,1) = atan(1/50) ≈ 1.146°, so the field of view is about 2.29°, a view
            // 2 m across at 50 m.
            Assert.Equal(2 * (90 - Math.Atan2(50, 1) * 180 / Math.PI), camera.TargetFov, 6);

            // Pan 0 now points at object 2, but the camera stays on object 1, its current spawn
            // object.
            tracked = service.UpdateTrackingCamera(map, objects, camera, new PtzState { Pan = 0 }, new List<int>(), settings, 30);

            Assert.Equal(new[] { 1 }, tracked);
            Assert.Equal(90, camera.TargetPan, 6);

            // With no objects the call returns null and the camera's tracking list is emptied.
            Assert.Null(service.UpdateTrackingCamera(map, new List<AnalyticsObject>(), camera, new PtzState(), new List<int>(), settings, 30));
            Assert.Empty(camera.TrackingObjectsIdList);
        }

        [Fact]
        public void CameraAddsObjectsUntilTheFovWouldPassMaxFieldAngle()
        {
            var camera = new PtzCamera(unit);

            // Objects 1 at 90° and 3 at 5.7° span about 84.3°, which fits within 88° with the
            // margins. Adding object 2 at 0° would need at least 90°.
            var tracked = service.UpdateTrackingCamera(map, objects, camera, new PtzState { Pan = 80 }, new List<int>(), settings, 88);

            Assert.Equal(new[] { 1, 3 }, tracked);
            Assert.True(camera.TargetFov <= 88, "fov " + camera.TargetFov);
        }

        [Fact]
        public void CameraTakesObjectsThatOtherCamerasTrackLast()
        {
            var camera = new PtzCamera(unit);

            // Object 2 at pan 0 is nearest, but another camera tracks it, so object 3 at 5.7° is
            // chosen.
            service.UpdateTrackingCamera(map, objects, camera, new PtzState { Pan = 0 }, new List<int> { 2 }, settings, 30);

            Assert.Equal(3, camera.CurrentSpawnObject);
        }
    }
}
