/*
 * Shows page thumbnails in a strip that scrolls sideways. The first ScrollViewer inside the
 * control is found on load, mouse-wheel input moves it horizontally, and each new selection is
 * scrolled into view.
 */
using MeltaDex.Reader.Helpers;
using MeltaDex.Reader.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MeltaDex.Reader.Views
{
    /// <summary>
    /// Interaction logic for ThumbView.xaml
    /// </summary>
    public partial class ThumbView : UserControl
    {
        public ThumbView()
        {
            InitializeComponent();
            Loaded += ThumbView_Loaded;
        }

        private void ThumbView_Loaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer = VisualTreeHelperEx.FindChild<ScrollViewer>(this);
        }

        public ScrollViewer ScrollViewer { get; set; }
        private void Pages_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel-up gives a positive Delta such as 120, which lowers the offset by 120 and
            // moves the strip left; nothing scrolls until Loaded has found the ScrollViewer.
            ScrollViewer?.ScrollToHorizontalOffset(ScrollViewer.HorizontalOffset - e.Delta);
            base.OnPreviewMouseWheel(e);
        }

        private void Pages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Pages.ScrollIntoView(Pages.SelectedItem);
        }
    }
}
