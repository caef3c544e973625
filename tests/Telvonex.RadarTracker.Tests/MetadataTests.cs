/*
 * Tests that MetadataService reads an ONVIF metadata stream and reads back what it writes, and
 * that AnalyticsStreamSimulator produces frames in the same format. OnvifText and Read are
 * internal so that the object analytics and PTZ state tests can parse the same sample. The round
 * trip reads the sample, writes it and reads the written text again, and only that last copy is
 * checked. A field that Write drops or Read misparses therefore fails the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Telvonex.RadarTracker.Metadata;
using Telvonex.RadarTracker.Metadata.Ptz;
using Telvonex.RadarTracker.Mockup;
using Xunit;

namespace Telvonex.RadarTracker.Tests
{
    public class MetadataTests
    {
        /// <summary>
        /// A camera's metadata stream: two objects, one with the radar extension, and a PTZ status.
        /// </summary>
        internal const string OnvifText = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<tt:MetadataStream xmlns:tt=""http://www.onvif.org/ver10/schema"">
  <tt:VideoAnalytics>
    <tt:Frame UtcTime=""2026-12-11T10:00:00Z"">
      <tt:Object ObjectId=""3"">
        <tt:Appearance>
          <tt:Shape>
            <tt:BoundingBox left=""0.4"" top=""-0.2"" right=""0.6"" bottom=""-0.3"" />
            <tt:CenterOfGravity x=""0.5"" y=""-0.25"" />
          </tt:Shape>
          <tt:Extension>
            <tt:RadarObjectInfo>
              <tt:PolarCoordinate angle=""60"" range=""50"" />
            </tt:RadarObjectInfo>
          </tt:Extension>
        </tt:Appearance>
      </tt:Object>
      <tt:Object ObjectId=""4"">
        <tt:Appearance>
          <tt:Shape>
            <tt:CenterOfGravity x=""-0.5"" y=""0.5"" />
          </tt:Shape>
        </tt:Appearance>
      </tt:Object>
    </tt:Frame>
  </tt:VideoAnalytics>
  <tt:PTZ>
    <tt:PTZStatus>
      <tt:Position>
        <tt:PanTilt x=""0.25"" y=""-0.1"" />
        <tt:Zoom x=""0.5"" />
      </tt:Position>
      <tt:MoveStatus>
        <tt:PanTilt>MOVING</tt:PanTilt>
        <tt:Zoom>IDLE</tt:Zoom>
      </tt:MoveStatus>
      <tt:UtcTime>2026-12-11T10:00:01Z</tt:UtcTime>
    </tt:PTZStatus>
  </tt:PTZ>
</tt:MetadataStream>";

        /// <summary>
        /// Wraps the text as UTF-8 bytes in a MemoryStream, because the service reads from a
        /// stream. The encoding matches the sample's XML declaration.
        /// </summary>
        internal static MetadataStream Read(string text)
        {
            return new MetadataService().Read(new MemoryStream(Encoding.UTF8.GetBytes(text)));
        }

        [Fact]
        public void ReadsAnOnvifStreamAndWhatItWritesReadsBack()
        {
            var service = new MetadataService();
            var written = new MemoryStream();
            // The written XML is parsed again below, so every assertion covers both Write and
            // Read.
            service.Write(written, Read(OnvifText));

            var stream = Read(Encoding.UTF8.GetString(written.ToArray()));

            var frame = stream.VideoAnalytics.Frame;
            // DateTime equality compares ticks and ignores Kind. The parsed time is brought to UTC
            // first so that it equals the UTC constant whichever Kind the deserializer gave it.
            Assert.Equal(new DateTime(2026, 12, 11, 10, 0, 0, DateTimeKind.Utc), frame.UtcTime.ToUniversalTime());
            Assert.Equal(new[] { 3, 4 }, frame.ObjectList.Select(o => o.ObjectId));
            Assert.Equal(0.5, frame.ObjectList[0].Appearance.Shape.CenterOfGravity.X);
            Assert.Equal(-0.25, frame.ObjectList[0].Appearance.Shape.CenterOfGravity.Y);
            Assert.Equal(0.6, frame.ObjectList[0].Appearance.Shape.BoundingBox.Right);
            var polar = frame.ObjectList[0].Appearance.AppearanceExtension.RadarObjectInfo.PolarCoordinate;
            Assert.Equal(60, polar.Angle);
            Assert.Equal(50, polar.Range);
            // Object 4 has no Extension element, so it gets a null extension rather than an empty
            // one.
            Assert.Null(frame.ObjectList[1].Appearance.AppearanceExtension);
            Assert.Equal(-0.5, frame.ObjectList[1].Appearance.Shape.CenterOfGravity.X);
            var status = stream.PTZ.PTZStatus;
            Assert.Equal(0.25, status.Position.PanTilt.X);
            Assert.Equal(-0.1, status.Position.PanTilt.Y);
            Assert.Equal(0.5, status.Position.Zoom.X);
            // The element texts MOVING and IDLE map to MoveStatus.Moving and MoveStatus.Idle.
            Assert.Equal(MoveStatus.Moving, status.MoveStatus.PanTilt);
            Assert.Equal(MoveStatus.Idle, status.MoveStatus.Zoom);
            Assert.Equal(new DateTime(2026, 12, 11, 10, 0, 1, DateTimeKind.Utc), status.UtcTime.ToUniversalTime());
        }

        [Fact]
        public void SimulatorKeepsTheMinimumNumberOfObjectsInsideItsArea()
        {
            var simulator = new AnalyticsStreamSimulator(3, 5, 0.01);
            // RectangleF takes x, y, width and height in 0..1 image units, so the area spans x
            // from 0.2 to 0.7 and y from 0.4 to 0.7.
            simulator.ObjectArea = new System.Drawing.RectangleF(0.2f, 0.4f, 0.5f, 0.3f);

            string text = null;
            // Three frames are generated and only the last is parsed.
            for (int i = 0; i < 3; i++)
            {
                text = simulator.GetNextFrame();
            }

            var objects = Read(text).VideoAnalytics.Frame.ObjectList;
            Assert.Equal(3, objects.Count);
            foreach (var obj in objects)
            {
                var cog = obj.Appearance.Shape.CenterOfGravity;
                // Centres of gravity run from -1 to 1 with y pointing up. (x + 1) / 2 and (1 - y)
                // / 2 turn them into 0..1 image units with y pointing down. For example, x = -0.6
                // gives 0.2 and y = -0.4 gives 0.7, the left and bottom edges of the area.
                Assert.InRange((cog.X + 1) / 2, 0.2, 0.7);
                Assert.InRange((1 - cog.Y) / 2, 0.4, 0.7);
            }
        }
    }
}
