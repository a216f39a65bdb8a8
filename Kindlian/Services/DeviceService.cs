using System;
using System.Linq;
using System.Management;
using Kindlian.Data;
using Kindlian.Domain;
using Kindlian.USB;

namespace Kindlian.Services
{
    /// <summary>
    /// Finds the USB disks attached as drives, and the library's device for a disk by its serial.
    /// </summary>
    public class DeviceService : IDeviceService
    {
        private readonly IKindlianRepository repository;

        public DeviceService(IKindlianRepository repository)
        {
            this.repository = repository;
            UsbDisks = new UsbDiskCollection();
        }

        public UsbDiskCollection UsbDisks { get; set; }

        /// <summary>
        /// Reads the USB disk drives and their drive letters from Windows Management.
        /// </summary>
        public void ScanDevice()
        {
            UsbDisks.Clear();
            if (!OperatingSystem.IsWindows()) return;

            using (var drives = new ManagementObjectSearcher("SELECT DeviceID, Model, SerialNumber FROM Win32_DiskDrive WHERE InterfaceType = 'USB'"))
            {
                foreach (ManagementObject drive in drives.Get())
                {
                    foreach (ManagementObject partition in drive.GetRelated("Win32_DiskPartition"))
                    {
                        foreach (ManagementObject logical in partition.GetRelated("Win32_LogicalDisk"))
                        {
                            UsbDisks.Add(new UsbDisk
                            {
                                Name = (string)logical["DeviceID"],
                                Volume = (string)logical["VolumeName"],
                                Model = (string)drive["Model"],
                                Serial = ((string)drive["SerialNumber"])?.Trim(),
                                Size = (ulong?)logical["Size"] ?? 0,
                                FreeSpace = (ulong?)logical["FreeSpace"] ?? 0
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The library's device with the disk's serial, else a new one for the reader model whose
        /// serial prefix the disk has; null for a disk that is no known reader. The device takes
        /// the disk's drive and space.
        /// </summary>
        public Device CreateOrFindDevice(UsbDisk disk)
        {
            var device = repository.GetDeviceBySerial(disk.Serial);
            if (device == null)
            {
                var eReader = repository.GetEReaderByPrefix(disk.Serial);
                if (eReader == null) return null;
                device = new Device
                {
                    Name = $"{eReader.Name} ({disk.Serial})",
                    Serial = disk.Serial,
                    Model = disk.Model,
                    EReader = eReader,
                    EReaderId = eReader.Id
                };
                repository.AddDevice(device);
            }
            device.Letter = disk.Name;
            device.Size = disk.Size;
            device.FreeSpace = disk.FreeSpace;
            device.IsUnplugged = false;
            return device;
        }

        public UsbDisk GetUsbDeviceBySerial(string serial)
        {
            return UsbDisks.FirstOrDefault(d => d.Serial == serial);
        }
    }
}
