using System.Collections.ObjectModel;

namespace Kindlian.USB
{
    /// <summary>
    /// A USB disk attached as a drive: its drive name ("E:"), the disk's model and serial, and its
    /// space in bytes.
    /// </summary>
    public class UsbDisk
    {
        public string Name { get; set; }

        public string Model { get; set; }

        public string Serial { get; set; }

        public string Volume { get; set; }

        public ulong Size { get; set; }

        public ulong FreeSpace { get; set; }

        public override string ToString() => $"{Name} {Volume} ({Model})";
    }

    public class UsbDiskCollection : ObservableCollection<UsbDisk>
    {
    }

    public class UsbStateChangedEventArgs
    {
        public UsbStateChangedEventArgs(UsbStateChange state, UsbDisk disk)
        {
            State = state;
            Disk = disk;
        }

        public UsbStateChange State { get; }

        public UsbDisk Disk { get; }
    }
}
