using System.Globalization;
using System.Windows;

namespace SoltaRia.GALRILOR.Applications.Presenters
{
    /// <summary>
    /// Lays a window out right to left when the user's language is written so.
    /// </summary>
    public static class MainViewPresenter
    {
        public static void ApplyRtl(Window window)
        {
            window.FlowDirection = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }
    }
}
