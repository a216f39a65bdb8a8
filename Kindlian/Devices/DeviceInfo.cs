namespace Kindlian.Devices
{
    class DeviceInfo
    {
        private string deviceId;

        private string address;

        private string description;

        #pragma warning disable 1591

        /// <summary>
        /// Stores the three arguments as given, with no checks, so null or empty strings are kept
        /// and returned by the getters unchanged.
        /// </summary>
        public DeviceInfo(string deviceId, string address, string description)
        {
            DeviceID = deviceId;
            SetAddress(address);
            Description = description;
        }

        #pragma warning restore 1591

        /// <summary>
        /// The setter is private, so within the shown code the ID is only set once, by the
        /// constructor.
        /// </summary>
        public string DeviceID
        {
            get
            {
                return deviceId;
            }
            private set
            {
                deviceId = value;
            }
        }

        /// <summary>
        /// The address is read through this method, and its private setter is called only from the
        /// constructor.
        /// </summary>
        public string GetAddress()
        {
            return address;
        }

        private void SetAddress(string value)
        {
            address = value;
        }

        public string Description
        {
            get
            {
                return description;
            }
            private set
            {
                description = value;
            }
        }
    }
}
