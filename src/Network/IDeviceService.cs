/*
 * Declares device operations: updating credentials, loading device information, building
 * credentials, downloading views, reading parameters filtered by group, and writing one parameter
 * with a success flag.
 */
using System.Collections.Generic;
using System.Net;

namespace Telvonex.RadarTracker.Network
{
    public interface IDeviceService
    {
        Device UpdateCredentails(Device device, string userName, string password);

        Device LoadDeviceInfo(Device device, bool forceAdminAccount);

        ICredentials GetCredentials(Device device);

        IList<DeviceView> DownloadDeviceViews(Device device);

        IDictionary<string, string> ReadParameters(Device device, string groupFilter);

        bool WriteParameter(Device device, string name, string value);
    }
}
