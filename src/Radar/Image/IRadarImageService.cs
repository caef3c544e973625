/*
 * Declares asynchronous radar-image calibration operations against a device, each returning a
 * task, plus the calibration state values they report.
 */
using Telvonex.RadarTracker.Network;
using Telvonex.RadarTracker.Tracking;
using System.Threading.Tasks;

namespace Telvonex.RadarTracker.Radar.Image
{
    /// <summary>
    /// Each member has an explicit integer, which fixes the number used when a state is converted
    /// to or from an int.
    /// </summary>
    public enum CalibrationState
    {
        Reset = 0,
        Image_Uploaded = 1,
        Tracking = 2,
        Successful = 3,
        Calibrated = 4,
    }

    public interface IRadarImageService
    {
        Task<CalibrationState> GetCalibrationStateAsync(Device device);

        Task<double> GetImageMetricSizeAsync(Device device);

        Task UploadRadarImageAsync(Device device, string imageLocation);

        Task SetManualRadarPositionAsync(Device device, NormalizedPoint point);

        Task SetManualCalibrationPointAsync(Device device, NormalizedPoint point, PolarCoordinate coordinate);
    }
}
