/*
 * Produces an updated PtzState from a previous state and a new PTZStatus, optionally given the
 * minimum and maximum field of view.
 */
using Telvonex.RadarTracker.Metadata.Ptz;

namespace Telvonex.RadarTracker.Ptz
{
    public interface IPtzStateService
    {
        PtzState UpdatePtzState(PtzState oldPtzState, PTZStatus newPtzStatus);

        PtzState UpdatePtzState(PtzState oldPtzState, PTZStatus newPtzStatus, double minFov, double maxFov);
    }
}
