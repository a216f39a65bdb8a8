/*
 * Holds three strings that describe a USB device; they are fixed at construction because every
 * setter is private.
 */
using System.Management;

namespace Kindlian.Services
{
    class USBDeviceInfo
    {
        private string _deviceId;
        private string _pnpDeviceId;
        private string _description;

        /// <summary>
        /// Arguments are stored as passed, so null or empty values reach the getters unchanged, and
        /// each property reads its own backing field.
        /// </summary>
        public USBDeviceInfo(string deviceID, string pnpDeviceID, string description) {  this.DeviceID = deviceID;   this.PnpDeviceID = pnpDeviceID;   this.Description = description;  }
        public string DeviceID
        {
            get { return _deviceId;  }
            private set { _deviceId = value; }
        }
        public string PnpDeviceID
        {
            get { return _pnpDeviceId;  }
            private set { _pnpDeviceId = value; }
        }
        public string Description
        {
            get { return _description;  }
            private set { _description = value; }
        }
    } 
}
