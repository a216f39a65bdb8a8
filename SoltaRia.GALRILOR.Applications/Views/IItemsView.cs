using System.Windows;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// A list window of the library's entries (authors, publishers, series ...).
    /// </summary>
    public interface IItemsView
    {
        event RoutedEventHandler Loaded;

        void Close();
    }
}
