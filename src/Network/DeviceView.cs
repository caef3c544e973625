/*
 * Immutable pair of a video port and a name. ToString returns the name, so anything that displays
 * the object through ToString shows that name.
 */
namespace Telvonex.RadarTracker.Network
{
    public class DeviceView
    {
        #region --- Interface ---

        public DeviceView(int videoPort, string name)
        {
            VideoPort = videoPort;
            Name = name;
        }
        #endregion

        public int VideoPort { get; private set; }
        public string Name { get; private set; }
        
        public override string ToString()
        {
            return Name;
        }
    }
}
