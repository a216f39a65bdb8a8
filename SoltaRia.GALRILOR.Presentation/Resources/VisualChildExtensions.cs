using System.Windows;
using System.Windows.Media;

namespace SoltaRia.GALRILOR.Resources
{
    public static class VisualChildExtensions
    {
        /// <summary>
        /// The first element of type T below the element in the visual tree (depth first), or
        /// null.
        /// </summary>
        public static T GetVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? child.GetVisualChild<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
