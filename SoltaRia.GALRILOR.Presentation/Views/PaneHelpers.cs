using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using NLog;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// The log the views write their errors to.
    /// </summary>
    public static class LogHelper
    {
        public static Logger Log { get; } = LogManager.GetLogger("GALRILOR");
    }

    /// <summary>
    /// Small helpers of the navigation panes.
    /// </summary>
    public static class PaneExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }

        public static bool HasText(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// The nearest element above this one of the type and name; null when there is none.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element, string name) where T : FrameworkElement
        {
            for (var parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is T found && found.Name == name)
                {
                    return found;
                }
            }
            return null;
        }

        public static SortDescription CreateSortDescription(this string propertyName, ListSortDirection direction)
        {
            return new SortDescription(propertyName, direction);
        }
    }
}
