/*
 * Main window contract. Closing lets a handler cancel the close through CancelEventArgs, and
 * Loaded reports the window as loaded.
 */
using System.ComponentModel;
using System.Waf.Applications;
using System.Windows;

namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IShellView : IView
    {
        event CancelEventHandler Closing;

        event RoutedEventHandler Loaded;

        void Show();

        void Close();

        void FocusFirstControl();
    }
}
