/*
 * Shows its content through a ScaleTransform used as LayoutTransform, so the layout reserves the
 * scaled size. Setting ViewFinderSize fixes the control to that size and resets the zoom to 1.
 * Each mouse wheel notch then multiplies the scale by 1.1 or divides it by 1.1.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SoltaRia.Controls
{
    /// <summary>
    /// Shows its content scaled to fit the view finder size, zoomed in and out by the mouse wheel.
    /// </summary>
    public class ZoomBoxPanel : ContentControl
    {
        public static readonly DependencyProperty ViewFinderSizeProperty =
            DependencyProperty.Register(nameof(ViewFinderSize), typeof(Size), typeof(ZoomBoxPanel), new PropertyMetadata(Size.Empty, (d, e) => ((ZoomBoxPanel)d).Fit()));

        private readonly ScaleTransform scale = new ScaleTransform();

        public ZoomBoxPanel()
        {
            LayoutTransform = scale;
        }

        public Size ViewFinderSize
        {
            get { return (Size)GetValue(ViewFinderSizeProperty); }
            set { SetValue(ViewFinderSizeProperty, value); }
        }

        private void Fit()
        {
            // An empty size leaves Width and Height as they are and only resets the zoom.
            if (!ViewFinderSize.IsEmpty)
            {
                Width = ViewFinderSize.Width;
                Height = ViewFinderSize.Height;
            }
            scale.ScaleX = scale.ScaleY = 1;
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // Two notches up give a scale of 1.21. Each further notch keeps multiplying.
            double factor = e.Delta > 0 ? 1.1 : 1 / 1.1;
            scale.ScaleX *= factor;
            scale.ScaleY *= factor;
            // Marked handled so that an enclosing ScrollViewer does not scroll on the same notch.
            e.Handled = true;
        }
    }
}
