using System;

namespace Telvonex.RadarTracker.Network
{
    [Serializable]
    public class Device
    {
        /// <summary>
        /// Host name or address, with ":port" where it is not the default.
        /// </summary>
        public string Address { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public SecurityFlags SecurityFlags { get; set; }
    }
}
