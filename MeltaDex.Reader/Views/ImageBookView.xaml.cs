/*
 * Hosts a paged image reader. On first load it takes the ImageBookViewModel from DataContext,
 * forwards page and zoom commands to it, and shows or hides a table-of-contents side column from
 * the view model's flags. After the control is resized, it refits the zoom when the view model is
 * in fit-width or fit-height mode. Resizes run through one restartable timer, so the refit happens
 * only once the size stops changing. The page and zoom methods do nothing while the view model is
 * still null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MeltaDex.Reader.Controls;
using MeltaDex.Reader.IViews;
using MeltaDex.Reader.ViewModels;
using MeltaDex.ReaderService.Common;
using System.Windows.Input;
using MeltaDex.Reader.Helpers;
using MeltaDex.Reader.Controls.FlipView;
using System.Windows.Threading;
using Caliburn.Micro;
using MahApps.Metro.Controls;

namespace MeltaDex.Reader.Views
{
    /// <summary>
    /// Interaction logic for ImageBookView.xaml
    /// </summary>
    public partial class ImageBookView : UserControl, IImageBookView
    {
        /// <summary>
        /// Set on the first Loaded; stays null if DataContext is not an ImageBookViewModel.
        /// </summary>
        private ImageBookViewModel viewModel;
        private DispatcherTimer resizeTimer;
        private readonly GridLength NAVPANEL_WIDTH_ZERO = new GridLength(0, GridUnitType.Pixel);
        /// <summary>
        /// Last visible width of the navigation column, saved by HideNavPanel and restored by
        /// ShowNavPanel; zero means no width has been saved yet.
        /// </summary>
        private GridLength _navPanelWidth = new GridLength(0, GridUnitType.Pixel);
        private readonly GridLength NAVPANEL_WIDTH_MIN = new GridLength(300, GridUnitType.Pixel);
        private readonly GridLength NAVPANELSPLITTER_WIDTH_DEFAULT = new GridLength(6, GridUnitType.Pixel);
        private readonly GridLength NAVPANEL_WIDTH_MAX = new GridLength(500, GridUnitType.Pixel);

        public ImageBookView()
        {
            InitializeComponent();
            Loaded += ImageBookView_Loaded;
            Unloaded += ImageBookView_Unloaded;
            SizeChanged += ImageBookViewSizeChanged;
            resizeTimer = new DispatcherTimer(){Interval = TimeSpan.FromMilliseconds(200)};
            resizeTimer.Tick += ResizeTimerTick;
        }

        /// <summary>
        /// Stops the timer so a pending tick cannot run after unload. The size handler and the
        /// timer stay, so a view loaded again still fits its zoom on resize.
        /// </summary>
        private void ImageBookView_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= ImageBookView_Loaded;
            resizeTimer.Stop();
        }

        private void ImageBookView_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= ImageBookView_Loaded;
            viewModel = this.DataContext as ImageBookViewModel;
            if (viewModel != null)
            {
                navPaneButton_Click(sender, e);
            }
        }

        private void ResizeTimerTick(object sender, System.EventArgs e)
        {
            resizeTimer.Stop();
            // Only the two fit modes are recomputed; any other zoom type keeps its factor across
            // resizes.
            if (viewModel.ZoomType == ZoomType.FitWidth)
            {
                viewModel.ZoomToWidth();
            }
            else if (viewModel.ZoomType == ZoomType.FitHeight)
            {
                viewModel.ZoomToHeight();
            }
        }

        private void ImageBookViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Restarting on every SizeChanged debounces the 200 ms timer: resizes at 0, 100 and
            // 150 ms give a single refit at 350 ms.
            resizeTimer.Stop();
            resizeTimer.Start();
        }

        public ContentControl ImagePanel => this.Viewer;

        /// <summary>
        /// Null until a view model with an inner panel exists.
        /// </summary>
        public ScrollViewer ScrollViewer => viewModel?.InnerPanelView?.ScrollViewer;

        public void ZoomInMethod()
        {
            viewModel?.ZoomIn();
        }

        public void ZoomOutMethod()
        {
            viewModel?.ZoomOut();
        }

        public void LastPageMethod()
        {
            viewModel?.LastPage();
        }

        public void PreviousPageMethod()
        {
            viewModel?.PreviousPage();
        }

        public void NextPageMethod()
        {
            viewModel?.NextPage();
        }

        public void FirstPageMethod()
        {
            viewModel?.FirstPage();
        }

        private GridLength NavPanelWidth
        {
            get { return _navPanelWidth; }
            set { _navPanelWidth = value; }
        }

        private void HideNavPanel()
        {
            // MinWidth must drop to zero first, or the 300-pixel minimum set by ShowNavPanel would
            // stop the column from collapsing.
            NavPanelColumn.MinWidth = NAVPANEL_WIDTH_ZERO.Value;
            // Saves the current width before zeroing it, so a width the user dragged comes back
            // when the panel is shown again.
            NavPanelWidth = NavPanelColumn.Width;
            NavPanelColumn.Width = NAVPANEL_WIDTH_ZERO;
            NavPanelSplitterColumn.Width = NAVPANEL_WIDTH_ZERO;
        }

        private void ShowNavPanel()
        {
            NavPanelColumn.MinWidth = NAVPANEL_WIDTH_MIN.Value;
            // When no width has been saved yet, as on the first show, the width comes from
            // getDefaultNavPanelWidth.
            if (NavPanelWidth.Value <= 0)
            {
                NavPanelWidth = getDefaultNavPanelWidth();
            }
            NavPanelColumn.Width = NavPanelWidth;
            NavPanelSplitterColumn.Width = NAVPANELSPLITTER_WIDTH_DEFAULT;
        }

        /// <summary>
        /// Matches the column to the view model instead of toggling it: the panel is visible only
        /// when both IsTOCEnabled and IsNavPanelVisible are true, and hidden otherwise. Loaded also
        /// calls this method to apply the initial state.
        /// </summary>
        private void navPaneButton_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel.IsTOCEnabled)
            {
                if (!viewModel.IsNavPanelVisible)
                {
                    HideNavPanel();
                }
                else
                {
                    ShowNavPanel();
                }
            }
            else
            {
                HideNavPanel();
            }
        }

        private GridLength getDefaultNavPanelWidth()
        {
            double totalAvailableWidth = 0;
            return new GridLength(totalAvailableWidth, GridUnitType.Pixel);
        }

        private void PageIndicatorText_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Blocks the typed text when it contains any non-digit: "7" passes, while "a" or "-"
            // sets Handled and is rejected.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void ThumbsToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
        }
    }
}
