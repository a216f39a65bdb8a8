/*
 * Shows book pages in a flip-style panel behind the IImagePanelView interface. Navigation goes
 * straight to the Pages control through RightPageIndex and its previous and next calls. Zoom
 * clamps a factor, stores it in the ImagePanelViewModel and re-renders the pages near the current
 * one, and it also steps or switches modes on zoomBox. The view model is read from DataContext in
 * Loaded and in the DataContextChanged handler, and the zoom calls need it to be set.
 */
using MeltaDex.Reader.ViewModels;
using Caliburn.Micro;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MeltaDex.Reader.Controls;
using MeltaDex.Reader.Controls.FlipView;
using MeltaDex.Reader.IViews;
using MeltaDex.ReaderService.Common;
using MeltaDex.ReaderService.Helpers;

namespace MeltaDex.Reader.Views.ImagePanel
{
    /// <summary>
    /// Interaction logic for FlipView.xaml
    /// </summary>
    public partial class FlipView : UserControl, IImagePanelView
    {
        private ImagePanelViewModel viewmodel;

        public FlipView()
        {
            InitializeComponent();

            NextPage.SetIsVisible(true);
            NextPage.Direction = ButtonDirection.Left;
            PreviousPage.SetIsVisible(true);
            PreviousPage.Direction = ButtonDirection.Right;
            Loaded += FlipView_Loaded;
        }

        private void FlipView_Loaded(object sender, RoutedEventArgs e)
        {
            // On load it also jumps to the view model's CurrentRightPageIndex, so the panel opens
            // on that page.
            viewmodel = this.DataContext as ImagePanelViewModel;
            if (viewmodel != null) GotoPage(viewmodel.CurrentRightPageIndex);
        }

        private void FlipView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            viewmodel = this.DataContext as ImagePanelViewModel;
        }

        #region IImagePanelView Interface members

        /// <summary>
        /// No scroll viewer is exposed, and CurrentZoom always reports 1, whatever value
        /// viewmodel.CurrentZoom holds.
        /// </summary>
        public ScrollViewer ScrollViewer => null;

        public UserControl Instance => this;

        public float CurrentZoom => 1f;

        private void ZoomInternal(double zoomFactor)
        {
            // The factor is clamped into the MinZoomFactor to MaxZoomFactor range before it is
            // stored.
            if (zoomFactor > Constants.MaxZoomFactor)
                zoomFactor = Constants.MaxZoomFactor;
            else if (zoomFactor < Constants.MinZoomFactor)
                zoomFactor = Constants.MinZoomFactor;

            viewmodel.CurrentZoom = zoomFactor;
            // Refreshes up to six pages, starting two before the current one. A negative Skip
            // count skips nothing, so at index 10 pages 8 to 13 refresh, and at index 0 pages 0 to
            // 5 refresh.
            var pagesToRefresh = viewmodel.Pages.Skip(viewmodel.CurrentPageIndex - 2).Take(6);
            foreach (var page in pagesToRefresh)
            {
                 page.RefreshSize();
                 page.RefreshImage();
            }
        }

        public void Zoom(double zoomFactor)
        {
            ZoomInternal(zoomFactor);
        }

        public void ZoomIn()
        {
            // Each step is taken from the stored zoom, so repeated calls build up until the clamp
            // stops them; zoomBox is stepped separately.
            ZoomInternal(viewmodel.CurrentZoom + Constants.ZoomStep);
            zoomBox.IncreaseZoom();
        }

        public void ZoomOut()
        {
            ZoomInternal(viewmodel.CurrentZoom - Constants.ZoomStep);
            zoomBox.DecreaseZoom();
        }

        public void ZoomToWidth()
        {
            // The fit modes are set only on zoomBox; viewmodel.CurrentZoom is not changed here.
            zoomBox.IsZoomMode_FitWidth = true;
        }

        public void ZoomToHeight()
        {
            zoomBox.IsZoomMode_FitHeight = true;
        }

        public void ActualSize()
        {
            zoomBox.IsZoomMode_ActualSize = true;
        }

        public void GotoPage(int pageNumber)
        {
            int startIndex = pageNumber;
            // Marshals the assignment to the UI thread, so GotoPage can be called from any thread.
            Execute.OnUIThread(() => Pages.RightPageIndex = startIndex);
        }

        public void GotoPreviousPage()
        {
            Pages.PreviousPage();
        }

        public void GotoNextPage()
        {
            Pages.NextPage();
        }

        /// <summary>
        /// RightPageIndex is 0-based, as GotoPage writes it. viewType is not used.
        /// </summary>
        public int GetCurrentPageIndex(ViewType viewType)
        {
            return Pages.RightPageIndex;
        }
        #endregion

        private void ZoomBox_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Any wheel input over the zoom box marks the zoom as user-chosen and leaves fit-width
            // or fit-height mode.
            viewmodel.ZoomType = ZoomType.UserDefined;
        }
    }
}
