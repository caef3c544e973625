using Telvonex.RadarTracker.Metadata;
using Telvonex.RadarTracker.Ptz;
using Telvonex.RadarTracker.Tracking;
using System;
using System.Collections.Generic;

namespace Telvonex.RadarTracker.ObjectAnalysis
{
    public interface IObjectAnalyticsService
    {
        /// <summary>
        /// Objects can be mapped onto the native map or a custom map. The custom-map variant also
        /// takes the source TrackerUnit, and both take exclude-area polygons.
        /// </summary>
        IList<AnalyticsObject> GetAnalyticsObjectsToNativeMap(MetadataStream metadataStream, Map map, PolygonListPoints excludeAreaPolygonList);

        IList<AnalyticsObject> GetAnalyticsObjectsToCustomMap(MetadataStream metadataStream, TrackerUnit sourceUnit,
            Map map, PolygonListPoints excludeAreaPolygonList);

        /// <summary>
        /// Updates the tracking camera with the centered <see cref="PtzCamera"/> position.
        /// </summary>
        /// <param name="map">The reference map.</param>        
        /// <param name="analyticsObjects">AnalyticsObjects in tracker unit coordinates.</param>
        /// <param name="ptzTrackingCamera">The tracking PTZ camera.</param>
        /// <param name="ptzState">Current PTZ state.</param>
        /// <param name="allreadyTrackedObjects">List of objects that the PTZ state has been adjusted to, i.e. not new objects.</param>
        /// <param name="settings">The tracking parameters.</param>
        /// <param name="maxFieldAngle">The maximum numerical value of the field of view angle.</param>
        /// <returns>List with tracked objects. Note empty list if no objects are tracked.</returns>
        List<int> UpdateTrackingCamera(Map map, IList<AnalyticsObject> analyticsObjects, PtzCamera ptzTrackingCamera, PtzState ptzState, List<int> allreadyTrackedObjects, TrackingParameters settings, Double maxFieldAngle);
    }
}
