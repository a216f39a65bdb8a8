using System.Waf.Applications;
using System.Windows;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// The OPDS client window: the catalogs beside the feed or book opened from them.
    /// </summary>
    public interface IOPDSClientView : IDialogView, IWindow
    {
        event RoutedEventHandler Loaded;

        void FocusFirstControl();
    }

    /// <summary>
    /// The dialog that edits one catalog's title and address.
    /// </summary>
    public interface ICatalogView : IDialogView, IWindow
    {
        void FocusFirstControl();
    }

    public interface ICatalogsView : IView
    {
        event RoutedEventHandler Loaded;
    }

    public interface INavigationFeedView : IView
    {
    }

    public interface IAcquisitionView : IView
    {
    }
}
