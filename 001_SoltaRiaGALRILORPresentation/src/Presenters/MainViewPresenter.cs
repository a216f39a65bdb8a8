using System.Globalization;
using System.Windows;

namespace SoltaRia.GALRILOR.Applications.Presenters
{
    /// <summary>
    /// The layout the main view gives the windows it opens.
    /// </summary>
    public static class MainViewPresenter
    {
        /// <summary>
        /// Lays the window out right to left when the language of the program is written so.
        /// </summary>
        public static void ApplyRtl(Window window)
        {
            window.FlowDirection = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }
    }
}
