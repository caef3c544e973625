/*
 * Tests that PtzStateService turns an ONVIF PTZ status into a PtzState. The status is parsed from
 * the shared sample for each test instance, so the mutations in one test do not reach the others.
 * The sample has pan 0.25, tilt -0.1, zoom 0.5, pan/tilt moving and zoom idle.
 */
using Telvonex.RadarTracker.Metadata.Ptz;
using Telvonex.RadarTracker.Ptz;
using Xunit;

namespace Telvonex.RadarTracker.Tests
{
    public class PtzStateTests
    {
        private readonly PtzStateService service = new PtzStateService();
        private readonly PTZStatus status = MetadataTests.Read(MetadataTests.OnvifText).PTZ.PTZStatus;

        [Fact]
        public void StateTakesPanTiltInDegreesZoomAndMovingFlagsFromTheStatus()
        {
            var state = service.UpdatePtzState(null, status);

            // Pan 0.25 × 180 = 45° and tilt -0.1 × 180 = -18°.
            Assert.Equal(45, state.Pan, 6);
            Assert.Equal(-18, state.Tilt, 6);
            Assert.Equal(0.5, state.Zoom, 6);
            Assert.True(state.IsPanTiltMooving);
            Assert.False(state.IsZoomMooving);
            Assert.Equal(status.UtcTime, state.RemoteTimestamp);
        }

        [Fact]
        public void StatusWithoutMoveStatusKeepsTheOldFlags()
        {
            // With MoveStatus removed, the moving flags come from the previous state that is
            // passed in, not from the status.
            status.MoveStatus = null;

            var state = service.UpdatePtzState(new PtzState { IsPanTiltMooving = false, IsZoomMooving = true }, status);

            Assert.False(state.IsPanTiltMooving);
            Assert.True(state.IsZoomMooving);
            Assert.Equal(45, state.Pan, 6);
        }

        [Fact]
        public void FieldOfViewRunsFromMaxFovAtZoom0ToMinFovAtZoom1()
        {
            status.Position.Zoom.X = 0;
            // The two extra arguments are 3 and 60. At zoom 0 the field of view is 60°, and at
            // zoom 1 it is 3°.
            Assert.Equal(60, service.UpdatePtzState(null, status, 3, 60).FieldOfView, 6);

            status.Position.Zoom.X = 1;
            Assert.Equal(3, service.UpdatePtzState(null, status, 3, 60).FieldOfView, 6);
        }
    }
}
