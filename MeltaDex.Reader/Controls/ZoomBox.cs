/*
 * Hosts one content element and scales it through a single ScaleTransform set as the content's
 * layout transform, so zooming changes the laid-out size and the scrollbars follow it. Two flags
 * pick a fit mode. Fit recomputes the zoom from the content's unscaled size whenever a mode is set
 * or the box is resized. IncreaseZoom and DecreaseZoom clear both flags.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MeltaDex.Reader.Controls
{
    /// <summary>
    /// Scrolls its content scaled by a zoom of its own: the wheel and IncreaseZoom/DecreaseZoom
    /// step it, and the fit modes keep the content as wide or as high as the box, also when the
    /// box is resized.
    /// </summary>
    public class ZoomBox : ScrollViewer
    {
        /// <summary>
        /// Factor of one zoom step: from 1, one step in gives 1.1 and two give 1.21, while one step
        /// out gives about 0.909.
        /// </summary>
        private const double Step = 1.1;
        private readonly ScaleTransform scale = new ScaleTransform();
        /// <summary>
        /// At most one of the two fit flags is true, because each setter clears the other when it
        /// turns its own on.
        /// </summary>
        private bool isFitWidth;
        private bool isFitHeight;

        public ZoomBox()
        {
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            SizeChanged += (sender, e) => Fit();
        }

        public bool IsZoomMode_FitWidth
        {
            get { return isFitWidth; }
            set
            {
                isFitWidth = value;
                if (value) isFitHeight = false;
                Fit();
            }
        }

        public bool IsZoomMode_FitHeight
        {
            get { return isFitHeight; }
            set
            {
                isFitHeight = value;
                if (value) isFitWidth = false;
                Fit();
            }
        }

        public bool IsZoomMode_ActualSize
        {
            // True only with no fit mode and a scale of exactly 1; setting false does nothing.
            get { return !isFitWidth && !isFitHeight && scale.ScaleX == 1; }
            set
            {
                if (!value) return;
                isFitWidth = isFitHeight = false;
                SetZoom(1);
            }
        }

        public void IncreaseZoom()
        {
            isFitWidth = isFitHeight = false;
            SetZoom(scale.ScaleX * Step);
        }

        public void DecreaseZoom()
        {
            isFitWidth = isFitHeight = false;
            SetZoom(scale.ScaleX / Step);
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (newContent is FrameworkElement element) element.LayoutTransform = scale;
        }

        /// <summary>
        /// The wheel zooms instead of scrolling; the event goes on to the box's own handlers.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (e.Delta > 0) IncreaseZoom();
            else DecreaseZoom();
        }

        private void Fit()
        {
            if (!(Content is FrameworkElement element) || (!isFitWidth && !isFitHeight)) return;
            // Measuring with unbounded space gives the content's full desired size, which already
            // includes the current scale.
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double width = element.DesiredSize.Width / scale.ScaleX, height = element.DesiredSize.Height / scale.ScaleY;
            // Example: a desired width of 400 at scale 0.5 is 800 unscaled, so a box 1000 wide
            // gets zoom 1.25.
            if (isFitWidth && width > 0) SetZoom(ActualWidth / width);
            else if (isFitHeight && height > 0) SetZoom(ActualHeight / height);
        }

        private void SetZoom(double zoom)
        {
            // A box of zero size gives zoom 0, which leaves the scale unchanged. Other values are
            // clamped, so 25 becomes 20 and 0.01 becomes 0.05.
            if (double.IsNaN(zoom) || double.IsInfinity(zoom) || zoom <= 0) return;
            scale.ScaleX = scale.ScaleY = Math.Max(0.05, Math.Min(20, zoom));
        }
    }
}
