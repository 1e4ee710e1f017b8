// Stand-in for the maker's USB library (JALBETIX.IO.USB.DeviceInfo): the description of the USB device
// to open, as the device registry fills it in.
using System;

namespace JALBETIX.IO.USB
{
    public class DeviceInfo
    {
        public Guid ClassGuid { get; set; }

        public Guid InterfaceClassGuid { get; set; }

        public string DeviceID { get; set; }
    }
}
