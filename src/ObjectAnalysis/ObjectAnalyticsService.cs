/*
 * Turns analytics frames into map objects and steers a PTZ camera toward a group of them. Both Get
 * methods give each frame object map coordinates and flag it as a ghost when its center lies
 * inside an exclusion polygon. UpdateTrackingCamera computes pan, tilt and distance for each
 * object and sorts them into objects this camera already tracks, free objects and objects held by
 * other cameras. It picks a target in that order, then grows the group while the field of view it
 * needs stays within the limit. FindClosestObject marks each pick as checked, so later searches
 * skip it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvonex.RadarTracker.Metadata;
using Telvonex.RadarTracker.Tracking;
using Telvonex.RadarTracker.Ptz;
using Telvonex.RadarTracker.Metadata.Analytics;

namespace Telvonex.RadarTracker.ObjectAnalysis
{
    public class ObjectAnalyticsService : IObjectAnalyticsService
    {
        #region Fields

        /// <summary>
        /// Does the geometry: translating polar coordinates onto the map, and finding pan, tilt and
        /// distance from a tracker unit to a map point.
        /// </summary>
        private ITrackerService trackerService;
        private object spinLock = new object();

        #endregion Fields

        #region Constructors

        public ObjectAnalyticsService()
        {
            trackerService = new TrackerService();
        }
        #endregion

        #region Properties
        public List<int> TrackingObjectsIdList { set; get; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Taking the metadatastream and return the list of objects to be displayed in the map
        /// </summary>
        /// <param name="metadataStream"></param>
        /// <param name="map"></param>
        /// <param name="excludeAreaPolygonList"></param>
        /// <returns></returns>
        public IList<AnalyticsObject> GetAnalyticsObjectsToNativeMap(MetadataStream metadataStream, Map map,
             PolygonListPoints excludeAreaPolygonList)
        {
            IList<AnalyticsObject> analyticsObjectsLists = new List<AnalyticsObject>();
            foreach (var frameObject in metadataStream.VideoAnalytics.Frame.ObjectList)
            {
                var cog = frameObject.Appearance.Shape.CenterOfGravity;
                // Converts normalized -1..1 coordinates with Y up into map pixels with Y down, and
                // the int cast truncates; center (0, 0) on an 800x600 map gives (400, 300).
                int mapCordX = (int)(((cog.X + 1) / 2) * map.Width);
                int mapCordY = (int)(((1 - cog.Y) / 2) * (map.Height));

                // Ghost objects lie inside an exclusion polygon; they are still returned, only
                // flagged.
                var isGhost = IsPointInPolygonList(excludeAreaPolygonList, frameObject);

                analyticsObjectsLists.Add(new AnalyticsObject(frameObject.ObjectId, mapCordX, mapCordY, isGhost));
            }
            return analyticsObjectsLists;
        }


        /// <summary>
        /// Get the list of objects and translate them so we can draw in the map as real objects
        /// </summary>
        /// <param name="metadataStream"></param>
        /// <param name="trackerUnit"></param>
        /// <param name="map"></param>
        /// <returns></returns>
        public IList<AnalyticsObject> GetAnalyticsObjectsToCustomMap(MetadataStream metadataStream, TrackerUnit sourceUnit, Map map, PolygonListPoints excludeAreaPolygonList)
        {
            IList<AnalyticsObject> analyticsObjects = new List<AnalyticsObject>();
            foreach (var frameObject in metadataStream.VideoAnalytics.Frame.ObjectList)
            {   
                // Objects without radar polar info are skipped, so the result can be shorter than
                // the frame's object list.
                if (frameObject.Appearance.AppearanceExtension != null && frameObject.Appearance.AppearanceExtension.RadarObjectInfo != null)
                {   
                    var sourcecoordinate = new PolarCoordinate(frameObject.Appearance.AppearanceExtension.RadarObjectInfo.PolarCoordinate.Angle,
                        frameObject.Appearance.AppearanceExtension.RadarObjectInfo.PolarCoordinate.Range);

                    // Places the object relative to the source unit's position on the map.
                    var targetMapPoint = trackerService.TranslatePolarCoordinateToMap(map, sourceUnit, sourcecoordinate);
                    var isGhost = IsPointInPolygonList(excludeAreaPolygonList, frameObject);
                    analyticsObjects.Add(new AnalyticsObject(frameObject.ObjectId, targetMapPoint.X, targetMapPoint.Y, isGhost));
                }
            }

            return analyticsObjects;
        }

        /// <summary>
        /// Chooses which objects this camera follows and sets its target pan, tilt and field of
        /// view. With no objects it clears the camera's list and returns null; otherwise it returns
        /// the camera's own TrackingObjectsIdList, holding the chosen ids with the target first.
        /// </summary>
        public List<int> UpdateTrackingCamera(Map map, IList<AnalyticsObject> analyticsObjects, PtzCamera camera, PtzState ptzState, List<int> allreadyTrackedObjectsList,
            TrackingParameters settings, double maxFieldAngle)
        {
            if (analyticsObjects.Count == 0) //abort of no object founded
            {
                camera.TrackingObjectsIdList.Clear();
                return null;
            }
            List<ObjectTrackingData> trackedObjects = new List<ObjectTrackingData>();
            List<ObjectTrackingData> objectTrackingDatas = new List<ObjectTrackingData>();
            List<ObjectTrackingData> objectsTrackedByThisCamera = new List<ObjectTrackingData>();
            List<ObjectTrackingData> objectsTrackedByOtherCameras = new List<ObjectTrackingData>();
            // The split reads the camera's previous tracking list, so it has to run before that
            // list is cleared below.
            this.CalculateAnglesAndDistance(analyticsObjects, allreadyTrackedObjectsList, camera, settings, map, objectTrackingDatas, objectsTrackedByOtherCameras, objectsTrackedByThisCamera);

            camera.TrackingObjectsIdList.Clear();

            double range;
            // The target is taken first from objects this camera already tracks, where the
            // previous spawn object wins outright, then from free objects, then from objects held
            // by other cameras. Within a list the object nearest the current pan wins, and range
            // receives the target's pan angle.
            ObjectTrackingData targetObject = FindClosestObject(ptzState.Pan, objectsTrackedByThisCamera, true, out range);
            if (targetObject == null)
            {
                targetObject = FindClosestObject(ptzState.Pan, objectTrackingDatas, true, out range);
                if (targetObject == null)
                {
                    targetObject = FindClosestObject(ptzState.Pan, objectsTrackedByOtherCameras, true, out range);
                }
            }

            //KEEP THE TARGET OBJECT AS SPAWN OBJECT
            camera.CurrentSpawnObject = targetObject.ObjectId;

            trackedObjects.Add(targetObject);

            /*
             * Try to add a new object to the list that the camera should track until FoV 
             */

            AddObjects(range, objectsTrackedByThisCamera, trackedObjects, settings, maxFieldAngle);

            // The group fills in the same order of lists, taking objects nearest the target's pan;
            // a pick that makes the view too wide is dropped before the next list is tried.
            AddObjects(range, objectTrackingDatas, trackedObjects, settings, maxFieldAngle);

            AddObjects(range, objectsTrackedByOtherCameras, trackedObjects, settings, maxFieldAngle);

            foreach (ObjectTrackingData o in trackedObjects)
            {
                camera.TrackingObjectsIdList.Add(o.ObjectId);
            }
            double cameraPan;
            double cameraTilt;
            // The camera aims at the middle of the group's pan and tilt ranges.
            double fov = CalculateFieldOfView(trackedObjects, settings, out cameraPan, out cameraTilt);

            // Corrects tilt by the unit's pitch as seen at this pan: with pitch 2, tilt drops by 2
            // at pan 0, rises by 2 at pan 180 and stays the same at pan 90.
            double cosineAngleFactor = -Math.Cos(DegreeToRadian(cameraPan)) * camera.TrackerUnit.Pitch;
            cameraTilt = cameraTilt + cosineAngleFactor; //Adding because tilt is pointing down.

            camera.TargetPan = cameraPan;
            camera.TargetTilt = cameraTilt;
            camera.TargetFov = fov;
            return camera.TrackingObjectsIdList;
        }

        /// <summary>
        /// Adds objects from one list, nearest to closestSpawnAngle first, while the group still
        /// fits in maxFieldAngle. The object that pushes the view past the limit is removed again
        /// but stays checked, so it is not offered again; when the list runs out, nothing is
        /// removed.
        /// </summary>
        private void AddObjects(double closestSpawnAngle, List<ObjectTrackingData> objects, List<ObjectTrackingData> newTrackedObjects, TrackingParameters settings, double maxFieldAngle)
        {
            double range;
            double fov;
            ObjectTrackingData obj;
            do
            {
                obj = FindClosestObject(closestSpawnAngle, objects, true, out range);
                if (obj == null)
                    return;
                newTrackedObjects.Add(obj);
                fov = CalculateFieldOfView(newTrackedObjects, settings, out double cameraPanAngle, out double cameraTiltAngle);
            } while (fov <= maxFieldAngle);

            //remove the latest added object since it breaks the max Fov value.
            newTrackedObjects.Remove(newTrackedObjects.Last());
        }

        /// <summary>
        /// Returns the field of view the group needs: the larger of the pan and tilt spreads plus a
        /// margin on each side, never below the minimum view. Every caller passes at least one
        /// object.
        /// </summary>
        private double CalculateFieldOfView(List<ObjectTrackingData> trackedObjects, TrackingParameters settings,
            out double cameraPanAngle, out double cameraTiltAngle)
        {
            double panSpread;
            cameraPanAngle = CalculatePanAndSpread(trackedObjects, out panSpread);
            double minDistance = CalculateClosestDistanceMeters(trackedObjects);

            // This is the angle ViewSizeMarginMeters subtends at the nearest object: a 5 m margin
            // at 50 m gives 90 - atan2(50, 5), about 5.7 degrees. With a pan spread of 20 and a
            // tilt spread of 5, the result is 20 + 2 * 5.7, about 31.4 degrees.
            double panFov = (90 - RadianToDegree(Math.Atan2(minDistance, settings.ViewSizeMarginMeters)));
            // Same angle for MinViewSizeMeters, used as a floor on the result.
            double minPanFov = 90 - RadianToDegree(Math.Atan2(minDistance, settings.MinViewSizeMeters));

            double tiltSpread;
            cameraTiltAngle = CalculateTiltAndSpread(trackedObjects, out tiltSpread);
            double fovLimited = Math.Max(minPanFov, Math.Max(panSpread, tiltSpread) + 2 * panFov);
            return fovLimited;
        }

        /// <summary>
        /// This function will calculate the angles and distance to objects coming
        /// from the metadata stream
        /// </summary>
        /// <param name="analyticsObjects">Analytics objects list</param>
        /// <param name="allreadyTrackedObjects">Objects that are being tracked by others cameras</param>
        /// <param name="camera">PtzCamera</param>
        /// <param name="settings"></param>
        /// <param name="map"></param>
        /// <param name="objects">Non checked objects</param>
        /// <param name="objectsAllreadyTracked">Objects being tracked by others cameras</param>
        /// <param name="trackedByThisCameraObjects">Objects being tracked by this camera</param>
        private bool CalculateAnglesAndDistance(IList<AnalyticsObject> analyticsObjects, List<int> allreadyTrackedObjects, PtzCamera camera,
            TrackingParameters settings, Map map, List<ObjectTrackingData> objects, List<ObjectTrackingData> objectsAllreadyTracked, List<ObjectTrackingData> trackedByThisCameraObjects)
        {
            bool foundSpawnObject = false;
            foreach (var analyticsObject in analyticsObjects)
            {
                // Tilt is aimed at half the configured object height.
                var panAngle = trackerService.CalculatePan(camera.TrackerUnit, new MapPoint(analyticsObject.ObjectPos.X, analyticsObject.ObjectPos.Y));
                var tiltAngle = trackerService.CalculateTilt(map, camera.TrackerUnit, new MapPoint(analyticsObject.ObjectPos.X, analyticsObject.ObjectPos.Y), settings.ObjectHeightMeters / 2);
                var distance = trackerService.CalculateDistanceMeter(map, camera.TrackerUnit, new MapPoint(analyticsObject.ObjectPos.X, analyticsObject.ObjectPos.Y));

                // KEEP NEW OBJECT DATA STRUCT
                ObjectTrackingData objectTrackingData = new ObjectTrackingData(analyticsObject.ObjectId, panAngle, tiltAngle, distance, analyticsObject.IsGhost);

                // Each object lands in exactly one list: held by another camera, already tracked
                // by this camera, or free.
                if (!allreadyTrackedObjects.Any(item => item == analyticsObject.ObjectId))
                {
                    // NO OTHER CAMERA IS TRACKING THIS OBJECT
                    if (camera.TrackingObjectsIdList.Any(item => item == objectTrackingData.ObjectId))
                    {
                        //CHECK IF THIS OBJECT WAS THE ONE BEING PREVIOUSLY TRACKED
                        if (camera.CurrentSpawnObject == objectTrackingData.ObjectId)
                        {
                            foundSpawnObject = true;
                            // Flagging the previous target makes FindClosestObject return it at
                            // once.
                            objectTrackingData.SpawnObject = true;
                        }
                        trackedByThisCameraObjects.Add(objectTrackingData);
                    }
                    else
                    {
                        objects.Add(objectTrackingData);
                    }
                }
                else
                {
                    // OTHER CAMERA IS TRACKING THIS OBJECT
                    objectsAllreadyTracked.Add(objectTrackingData);
                }
            }
            return foundSpawnObject;
        }

        private double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        private double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        /// <summary>
        /// Returns the unchecked object nearest in pan to currentPtzPanAngle and marks it checked,
        /// or returns null if none remain; a spawn object is returned as soon as it is found. min
        /// starts at 361, above any possible difference, so the first candidate always wins.
        /// closestAngle gets the chosen object's pan, or 361 when none is found.
        /// </summary>
        private ObjectTrackingData FindClosestObject(double currentPtzPanAngle, List<ObjectTrackingData> objectAngles, bool includeGhost, out double closestAngle)
        {
            ObjectTrackingData closestObject = null;
            double min = closestAngle = 361;
            double diff;
            var list = objectAngles.Where(item => !item.IsChecked);
            foreach (var objectTrackingData in list)
            {
                if (objectTrackingData.SpawnObject)
                {
                    closestObject = objectTrackingData;
                    closestAngle = objectTrackingData.PanAngle;
                    break;
                }
                if (includeGhost || (!includeGhost && !objectTrackingData.IsGhost))
                {
                    // Both angles go into 0..360 form, and only the size of the difference is
                    // used, so the order of the arguments does not matter here.
                    diff = CalculateShortestDegreeDiff(ConvertTo360Degrees(currentPtzPanAngle), ConvertTo360Degrees(objectTrackingData.PanAngle));
                    if (Math.Abs(diff) < min)
                    {
                        min = Math.Abs(diff);
                        closestObject = objectTrackingData;
                        closestAngle = objectTrackingData.PanAngle;
                    }
                }
            }
            if (closestObject != null)
            {
                closestObject.IsChecked = true;
            }

            return closestObject;
        }

        /// <summary>
        /// Centers the pan range across the ±180 wrap: pans of 170 and -170 span 340 as given but
        /// only 20 as 170 and 190, so the center is 180 with a spread of 20. The smaller span wins,
        /// and the center comes back in that span's form.
        /// </summary>
        private double CalculatePanAndSpread(List<ObjectTrackingData> trackedObjects, out double panSpread)
        {
            List<double> p = new List<double>();
            foreach (ObjectTrackingData objectTrackingData in trackedObjects)
            {
                p.Add(objectTrackingData.PanAngle);
            }
            IList<double> p360 = new List<double>();
            foreach (double item in p)
            {
                p360.Add(item < 0 ? item + 360 : item);
            }

            //MAY BE NOT THE BEST SOLUTION SINCE WE ARE WORKING WITH FLOAT POINTS
            var v1 = p.Max() - p.Min();
            var v2 = p360.Max() - p360.Min();

            if (v2 < v1)
            {
                panSpread = v2;
                return p360.Min() + panSpread / 2;
            }
            panSpread = v1;
            return p.Min() + panSpread / 2;
        }


        /// <summary>
        /// Tilt has no wrap handling; the center is the midpoint of the lowest and highest tilt.
        /// </summary>
        private double CalculateTiltAndSpread(List<ObjectTrackingData> trackedObjects, out double tiltSpread)
        {
            IList<double> p = new List<double>();
            foreach (ObjectTrackingData objectTrackingData in trackedObjects)
            {
                p.Add(objectTrackingData.TiltAngle);
            }
            tiltSpread = p.Max() - p.Min();
            return p.Min() + tiltSpread / 2;
        }


        /// <summary>
        /// Returns double.MaxValue for an empty list.
        /// </summary>
        private double CalculateClosestDistanceMeters(List<ObjectTrackingData> trackedObjects)
        {
            double closestDistanceMeters = double.MaxValue;
            foreach (ObjectTrackingData objectTrackingData in trackedObjects)
            {
                if (objectTrackingData.DistanceMeters < closestDistanceMeters)
                {
                    closestDistanceMeters = objectTrackingData.DistanceMeters;
                }
            }
            return closestDistanceMeters;
        }

        /// <summary>
        /// Gives the shortest signed angle between two 0..360 values: 350 and 10 differ by 340,
        /// which folds to 20, and the sign is -1 because 340 lies in neither [0, 180] nor [-360,
        /// -180], so the result is -20.
        /// </summary>
        private double CalculateShortestDegreeDiff(double targetPan360, double latestPtzPan360)
        {
            var diff = Math.Abs(targetPan360 - latestPtzPan360) % 360;
            double r = diff > 180 ? 360 - diff : diff;
            int sign = (targetPan360 - latestPtzPan360 >= 0 && targetPan360 - latestPtzPan360 <= 180) || (targetPan360 - latestPtzPan360 <= -180 && targetPan360 - latestPtzPan360 >= -360) ? 1 : -1;
            r *= sign;
            return r;
        }

        /// <summary>
        /// Adds 360 to negative angles, so -90 becomes 270; zero becomes 360, which the modulo in
        /// CalculateShortestDegreeDiff treats the same as 0.
        /// </summary>
        private double ConvertTo360Degrees(double degree)
        {
            return degree > 0 ? degree : (360 + degree);
        }

        /// <summary>
        /// Returns false when no exclusion list is given; otherwise it returns true if the center
        /// lies in any polygon.
        /// </summary>
        private bool IsPointInPolygonList(PolygonListPoints excludeAreaPolygonList, FrameObject frameObject)
        {
            if (excludeAreaPolygonList != null)
            {
                foreach (var polygon in excludeAreaPolygonList.PolygonList)
                {
                    if (IsPointInPolygon(polygon, frameObject))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Crossing-number test: it counts polygon edges crossed by a ray running right from the
        /// center, and an odd count means inside. Points are compared directly with the raw center
        /// of gravity, so they must use the same -1..1 coordinates, with Item1 as x and Item2 as y.
        /// </summary>
        private bool IsPointInPolygon(PolygonPoints polygon, FrameObject frameObject)
        {
            bool oddNodes = false;
            var x = frameObject.Appearance.Shape.CenterOfGravity.X;
            var y = frameObject.Appearance.Shape.CenterOfGravity.Y;
            int j = polygon.PointList.Count - 1;
            for (int i = 0; i < polygon.PointList.Count; i++)
            {
                // The straddle test excludes horizontal edges, so the division's denominator is
                // never zero.
                if ((polygon.PointList[i].Item2 > y) != (polygon.PointList[j].Item2 > y)
                    && x < (polygon.PointList[j].Item1 - polygon.PointList[i].Item1)
                    * (y - polygon.PointList[i].Item2) / (polygon.PointList[j].Item2
                    - polygon.PointList[i].Item2) + polygon.PointList[i].Item1)
                {
                    oddNodes = !oddNodes;
                }
                j = i;
            }

            return oddNodes;
        }

        /// <summary>
        /// Euclidean distance between two integer points.
        /// </summary>
        private static double GetDistance(System.Drawing.Point theFirstPoint, System.Drawing.Point theSecondPoint)
        {
            return Math.Sqrt(Math.Pow(theSecondPoint.X - theFirstPoint.X, 2) + Math.Pow(theSecondPoint.Y - theFirstPoint.Y, 2));
        }
        #endregion
    }
}
