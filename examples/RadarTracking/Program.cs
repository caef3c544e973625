/*
 * Runs a set number of simulated frames. In each frame, generated metadata XML is parsed, placed
 * on an 800 by 600 map and used to aim one PTZ camera. The objects and the camera's target pan,
 * tilt and field of view are printed for every frame. When a device address, credentials and image
 * file are also given, it uploads that image to the device, sets the radar position and one
 * calibration point, and prints the resulting calibration state and image size in meters. The
 * device steps run in turn, and each is waited for before the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Telvonex.RadarTracker.Configuration;
using Telvonex.RadarTracker.Metadata;
using Telvonex.RadarTracker.Mockup;
using Telvonex.RadarTracker.Network;
using Telvonex.RadarTracker.ObjectAnalysis;
using Telvonex.RadarTracker.Ptz;
using Telvonex.RadarTracker.Radar.Image;
using Telvonex.RadarTracker.Tracking;

namespace Telvonex.RadarTracker.Examples
{
    /// <summary>
    /// A simulated radar steers a PTZ camera, then, given a device, its radar image is calibrated.
    /// Usage: RadarTracking.exe [FRAMES [ADDRESS USER PASSWORD IMAGE_FILE]]
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // Throws a FormatException when the first argument is not an integer; with no
            // arguments, ten frames run.
            int frames = args.Length > 0 ? int.Parse(args[0]) : 10;

            var map = new Map { Width = 800, Height = 600, Scale = 0.25 };
            var camera = new PtzCamera(new TrackerUnit { Name = "PTZ", TrackerUnitType = TrackerUnitType.Camera, Location = new MapPoint(400, 590), Direction = 0, HeightOverGround = 6 });
            var settings = new TrackingParameters { ObjectHeightMeters = 1.8, MinViewSizeMeters = 4, ViewSizeMarginMeters = 2 };
            var ptzState = new PtzState();

            var simulation = new SimulationParameters();
            var simulator = new AnalyticsStreamSimulator(simulation.MinNumObjects, simulation.MaxNumObjects, simulation.MaxVelocity)
            {
                ObjectArea = new RectangleF(simulation.ObjectAreaLocation, simulation.ObjectAreaSize)
            };
            var metadataService = new MetadataService();
            var objectAnalyticsService = new ObjectAnalyticsService();

            for (int frame = 1; frame <= frames; frame++)
            {
                // A 200 ms pause between frames, so ten frames spend about two seconds sleeping.
                Thread.Sleep(200);
                // The simulator's frame text is encoded as UTF-8 bytes so the XML serializer can
                // read it from a stream.
                var metadataStream = metadataService.Read(new MemoryStream(Encoding.UTF8.GetBytes(simulator.GetNextFrame())));
                var objects = objectAnalyticsService.GetAnalyticsObjectsToNativeMap(metadataStream, map, null);
                objectAnalyticsService.UpdateTrackingCamera(map, objects, camera, ptzState, new List<int>(), settings, 60);
                // Storing the target pan as the current pan means the next frame's update starts
                // from the pan the camera was just sent to.
                ptzState.Pan = camera.TargetPan;

                Console.WriteLine("Frame {0}: objects {1}", frame, string.Join(", ", objects.Select(o => string.Format("{0} at ({1}, {2})", o.ObjectId, o.ObjectPos.X, o.ObjectPos.Y))));
                Console.WriteLine("  camera tracks [{0}]: pan {1:0.0}, tilt {2:0.0}, fov {3:0.0}", string.Join(", ", camera.TrackingObjectsIdList), camera.TargetPan, camera.TargetTilt, camera.TargetFov);
            }

            // All five arguments are needed: frame count, address, user, password and image file.
            // With fewer, the device part is skipped.
            if (args.Length >= 5)
            {
                var device = new Device { Address = args[1], UserName = args[2], Password = args[3] };
                new UnsafeHeaderService().Start();
                var radarImageService = new RadarImageService();
                radarImageService.UploadRadarImageAsync(device, args[4]).Wait();
                radarImageService.SetManualRadarPositionAsync(device, new NormalizedPoint(0.5, 0.9)).Wait();
                radarImageService.SetManualCalibrationPointAsync(device, new NormalizedPoint(0.5, 0.4), new PolarCoordinate(0, 50)).Wait();

                Console.WriteLine("Calibration state: {0}", radarImageService.GetCalibrationStateAsync(device).Result);
                Console.WriteLine("Image metric size: {0:0.00} m", radarImageService.GetImageMetricSizeAsync(device).Result);
            }
        }
    }
}
