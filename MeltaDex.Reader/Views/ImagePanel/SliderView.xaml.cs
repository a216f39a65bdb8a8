/*
 * Shows image pages one at a time in a flip view and writes the selected index back to the view
 * model as the current page. Fit-to-width and fit-to-height size the current page's row, reserving
 * room for a scrollbar when the fitted page would overflow the other way. Zoom is clamped and
 * stored, then applied by refreshing all sizes, reloading the current image and reselecting the
 * page. The other images reload on a background task.
 */
namespace MeltaDex.Reader.Views.ImagePanel
{
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Controls;
	using Controls.FlipView;
	using Helpers;
	using IViews;
	using ReaderService.Helpers;
	using ViewModels;

	/// <summary>
	/// Interaction logic for SliderView.xaml
	/// </summary>
	public partial class SliderView : UserControl, IImagePanelView
	{
		private VirtualizingStackPanel virtualPanel;

		private ImagePanelViewModel viewmodel;

		public SliderView()
		{
			this.InitializeComponent();
			this.Loaded += this.SliderView_Loaded;
			this.Pages.SelectionChanged += Pages_SelectionChanged;
		}

		/// <summary>
		/// Only selection moves that replace one item with another are written back, so a first
		/// selection, where nothing is removed, leaves CurrentPageIndex alone.
		/// </summary>
		void Pages_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0 && (e.RemovedItems.Count > 0 ))
			{
				viewmodel.CurrentPageIndex = this.Pages.SelectedIndex;
			}
		}

		/// <summary>
		/// The view model is read only here, so zooming and selection handling depend on Loaded
		/// having run.
		/// </summary>
		private void SliderView_Loaded(object sender, RoutedEventArgs e)
		{
			this.virtualPanel = VisualTreeHelperEx.FindChild<VirtualizingStackPanel>(this);
			this.ScrollViewer = VisualTreeHelperEx.FindChild<ScrollViewer>(this);
			this.viewmodel = this.DataContext as ImagePanelViewModel;
		}

		public ScrollViewer ScrollViewer { get; private set; }

		public UserControl Instance
		{
			get
			{
				return this;
			}
		}

		public void Zoom(double zoomFactor)
		{
			ZoomInternal(zoomFactor);
		}

		public void ZoomIn()
		{
			this.ZoomInternal(this.viewmodel.CurrentZoom + Constants.ZoomStep);
		}

		public void ZoomOut()
		{
			this.ZoomInternal(this.viewmodel.CurrentZoom - Constants.ZoomStep);
		}

		public void ZoomToWidth() {

			// Nothing happens when the current index has no row bounds.
			if (this.viewmodel.PageRowBounds.Length > this.viewmodel.CurrentPageIndex)
			{
				var scrollViewer = this.ScrollViewer;
				double extraWidth = (scrollViewer != null &&
									 scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
					? SystemParameters.VerticalScrollBarWidth
					: 0;
				double zoomFactor = (this.ActualWidth - extraWidth) / this.viewmodel.PageRowBounds[this.viewmodel.CurrentPageIndex].Size.Width;
				var bounds = this.viewmodel.PageRowBounds[this.viewmodel.CurrentPageIndex];
				// The first factor assumes no scrollbar. If the scaled page plus its vertical
				// offset reaches the control's height, the scrollbar width is reserved and the
				// factor is recomputed with a 2-pixel margin. For example, with width 800, a row
				// 400 wide and 600 tall at offset 0, and height 900, the first factor is 2, and
				// 1200 ≥ 900 reserves the scrollbar.
				if (extraWidth == 0)
				{ //Check if ScrollBar is needed
					if ((bounds.Size.Height * zoomFactor + bounds.VerticalOffset) >= this.ActualHeight)
						extraWidth += SystemParameters.VerticalScrollBarWidth;
				}
				extraWidth += 2;
				zoomFactor = (this.ActualWidth - extraWidth) / this.viewmodel.PageRowBounds[this.viewmodel.CurrentPageIndex].Size.Width;
				ZoomInternal(zoomFactor);
			}
		}

		public void ZoomToHeight()
		{
			if (this.viewmodel.PageRowBounds.Length > this.viewmodel.CurrentPageIndex)
			{
				double extraHeigth = (this.ScrollViewer != null &&
									  this.ScrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
					? SystemParameters.HorizontalScrollBarHeight
					: 0;

				double zoomFactor = (this.ActualHeight - extraHeigth) /
									this.viewmodel.PageRowBounds[this.viewmodel.CurrentPageIndex].Size.Height;
				var bounds = this.viewmodel.PageRowBounds[this.viewmodel.CurrentPageIndex];
				// This is the same two-pass check as ZoomToWidth turned sideways, with a 10-pixel
				// margin instead of 2.
				if (extraHeigth == 0)
				{ //Check if ScrollBar is needed
					if ((bounds.Size.Width * zoomFactor + bounds.HorizontalOffset) >= this.ActualWidth)
						extraHeigth += SystemParameters.HorizontalScrollBarHeight;
				}
				extraHeigth += 10;
				zoomFactor = (this.ActualHeight - extraHeigth) / this.viewmodel.PageRowBounds[this.viewmodel.CurrentPageIndex].Size.Height;
				ZoomInternal(zoomFactor);
			}
		}

		private void ZoomInternal(double zoomFactor)
		{
			if (zoomFactor > Constants.MaxZoomFactor)
				zoomFactor = Constants.MaxZoomFactor;
			else if (zoomFactor < Constants.MinZoomFactor) zoomFactor = Constants.MinZoomFactor;

			this.viewmodel.CurrentZoom = zoomFactor;

			foreach (ImagePageViewModel page in this.viewmodel.Pages)
			{
				page.RefreshSize();
			}

			this.viewmodel.CurrentPageViewModel.RefreshImage();
			// Reselecting the current page keeps the flip view on it after the sizes change.
			this.GotoPage(this.viewmodel.CurrentPageIndex);

			Task.Run(() =>
			{

				foreach (ImagePageViewModel page in this.viewmodel.Pages)
				{
					if (page.Equals(this.viewmodel.CurrentPageViewModel)) continue;
					page.RefreshImage();

				}
			});
		}

		/// <summary>
		/// pageNumber is a zero-based index into Items.
		/// </summary>
		public void GotoPage(int pageNumber)
		{
			this.Pages.SelectedItem = this.Pages.Items[pageNumber];
		}

		public void GotoPreviousPage()
		{
			// Page turns are left to the flip view; any selection change it makes reaches the view
			// model through Pages_SelectionChanged.
			this.Pages.PreviousPage();
		}

		public void GotoNextPage()
		{
			this.Pages.NextPage();
		}

		public void ActualSize()
		{
			this.Zoom(1);
		}
	}
}
