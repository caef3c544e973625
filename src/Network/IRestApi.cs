/*
 * Declares GET and POST calls on a device path that return the response as a string, plus security
 * flags that can be combined bitwise.
 */
using System;

namespace Telvonex.RadarTracker.Network
{
    [Flags]
    public enum SecurityFlags
    {
        None = 0x00000000,
        forceDigest = 0x00000001,
        forceHttps = 0x00000002
    }

    public interface IRestApi
    {
        string CallPostMethod(Device device, string path, byte[] postData, string contentType = null);

        string CallGetMethod(Device device, string path);
    }
}
