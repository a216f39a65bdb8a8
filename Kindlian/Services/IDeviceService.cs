/*
 * Declares USB device scanning, the disk list, and lookups from a disk or serial to a device.
 */
using Kindlian.Domain;
using Kindlian.USB;

namespace Kindlian.Services
{
    public interface IDeviceService
    {
        void ScanDevice();

        UsbDiskCollection UsbDisks { get; set; }

        Device CreateOrFindDevice(UsbDisk disk);

        UsbDisk GetUsbDeviceBySerial(string serial);
    }
}
