/*
 * Defines USB state change kinds and the handler signature for their events.
 */
using System.Management;

namespace Kindlian.USB {
    public enum UsbStateChange {
        Added,
        Removing,
        Removed
    }
    public delegate void UsbStateChangedEventHandler(UsbStateChangedEventArgs e);
}
