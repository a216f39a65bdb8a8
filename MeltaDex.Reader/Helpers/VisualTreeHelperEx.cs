using System.Windows;
using System.Windows.Media;

namespace MeltaDex.Reader.Helpers
{
    public static class VisualTreeHelperEx
    {
        /// <summary>
        /// The first element of type T below the parent, searched depth first; null when none.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var found = child as T ?? FindChild<T>(child);
                if (found != null) return found;
            }
            return null;
        }
    }
}
