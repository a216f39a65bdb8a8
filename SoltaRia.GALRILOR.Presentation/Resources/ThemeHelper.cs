using System.Windows;

namespace SoltaRia.GALRILOR.Resources
{
    public static class ThemeHelper
    {
        /// <summary>
        /// Gives a dialog the look of the main window: its icon.
        /// </summary>
        public static void SelectComponents(Window window)
        {
            if (window.Icon == null && Application.Current?.MainWindow != null)
            {
                window.Icon = Application.Current.MainWindow.Icon;
            }
        }
    }
}
