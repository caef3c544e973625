/*
 * Declares the web addresses a tracker unit exposes for thumbnails, video, analytics and PTZ
 * status and control.
 */
using System;
using Telvonex.RadarTracker.Video;

namespace Telvonex.RadarTracker.Tracking
{
    public interface ITrackerUnitService
    {
        Uri GetThumbnailUrl(TrackerUnit trackerUnit);
        Uri GetVideoUrl(TrackerUnit trackerUnit, VideoResolution resolution);
        /// <summary>
        /// Both video methods take a resolution, so each size gets its own address.
        /// </summary>
        Uri GetVideoHttpUrl(TrackerUnit trackerUnit, VideoResolution resolution);
        Uri GetAnalyticsUrl(TrackerUnit trackerUnit);
        Uri GetPtzStatusUrl(TrackerUnit trackerUnit);
        Uri GetPtzControlUrl(TrackerUnit trackerUnit);
    }
}
