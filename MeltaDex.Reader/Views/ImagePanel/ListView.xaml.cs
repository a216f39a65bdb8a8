/*
 * Shows image pages as a scrolling list and keeps the view model's current page in step with what
 * is on screen. On load it takes the inner ScrollViewer and the view model from DataContext and
 * scrolls to the current page. After that, each scroll reports the first page whose top lies in
 * the upper half of the view. Zoom is clamped, stored on the view model and applied by resizing
 * all pages. The current image reloads at once and the others reload on a background task.
 */
namespace MeltaDex.Reader.Views.ImagePanel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Threading;
	using Helpers;
	using IViews;
	using ReaderService.Helpers;
	using ViewModels;

	/// <summary>
	/// Interaction logic for ListView.xaml
	/// </summary>
	public partial class ListView : UserControl, IImagePanelView
	{
		private ImagePanelViewModel viewmodel;

		/// <summary>
		/// Holds the zero-based page that GotoPage is waiting to show while containers are not yet
		/// generated; a later request overwrites it.
		/// </summary>
		private int pendingPage;

		public ListView()
		{
			this.InitializeComponent();
			this.Loaded += this.ListView_Loaded;
			this.Unloaded += this.ListView_Unloaded;
		}

		public ScrollViewer ScrollViewer { get; private set; }

		public UserControl Instance
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// The lifetime handlers are removed as well, so the setup in ListView_Loaded runs for one
		/// load only.
		/// </summary>
		private void ListView_Unloaded(object sender, RoutedEventArgs e)
		{
			this.Loaded -= this.ListView_Loaded;
			this.Unloaded -= this.ListView_Unloaded;
			if (this.ScrollViewer != null)
			{
				this.ScrollViewer.ScrollChanged -= this.ScrollViewerScrollChanged;
			}
		}

		private void ListView_Loaded(object sender, RoutedEventArgs e)
		{
			this.ScrollViewer = VisualTreeHelperEx.FindChild<ScrollViewer>(this);
			if (this.ScrollViewer != null)
			{
				this.ScrollViewer.ScrollChanged += this.ScrollViewerScrollChanged;
			}

			this.viewmodel = this.DataContext as ImagePanelViewModel;
			if (this.viewmodel != null)
			{
				this.GotoPage(this.viewmodel.CurrentPageIndex);
			}
		}

		/// <summary>
		/// The page is read at Render priority, after layout has placed containers for the new
		/// offset. The returned Number minus one is stored as the index. Results of 0 (no
		/// ScrollViewer) and -1 (nothing visible) leave the view model unchanged.
		/// </summary>
		private void ScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (this.Pages.IsLoaded && this.Pages.Items != null &&
				this.Pages.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
				{
					int pageNumber = this.GetCurrentPageIndex();
					if (pageNumber > 0)
					{
						this.viewmodel.SetCurrentPageIndex(pageNumber - 1);
					}
				}));
			}
		}

		public int GetCurrentPageIndex()
		{
			if (this.ScrollViewer == null)
			{
				return 0;
			}

			List<object> visibleItems = this.GetVisibleItemsFromListbox(this.Pages, this);
			var firstPage = visibleItems.FirstOrDefault() as ImagePageViewModel;
			return firstPage != null ? firstPage.Number : -1;
		}

		/// <summary>
		/// Walks the items in order and skips those with no generated container. It stops at the
		/// first hidden item after a visible one, so the result is the first unbroken run of
		/// visible items.
		/// </summary>
		private List<object> GetVisibleItemsFromListbox(ListBox listBox, FrameworkElement parentToTestVisibility)
		{
			var items = new List<object>();

			foreach (object item in this.Pages.Items)
			{
				var listBoxItem = listBox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
				if (listBoxItem == null)
				{
					continue;
				}

				if (IsUserVisible(listBoxItem, parentToTestVisibility))
				{
					items.Add(item);
				}
				else if (items.Any())
				{
					break;
				}
			}

			return items;
		}

		/// <summary>
		/// An item counts as visible when its top-left corner lies in the upper half of the
		/// container. For example, in an 800-high view an item whose top is at y=350 counts, but
		/// one at y=450 does not.
		/// </summary>
		private static bool IsUserVisible(FrameworkElement element, FrameworkElement container)
		{
			if (!element.IsVisible)
			{
				return false;
			}

			Rect bounds = element.TransformToAncestor(container)
				.TransformBounds(new Rect(0.0, 0.0, element.ActualWidth, element.ActualHeight));
			var rect = new Rect(0.0, 0.0, container.ActualWidth, container.ActualHeight / 2);
			return rect.Contains(bounds.TopLeft);
		}

		private void ZoomInternal(double zoomFactor)
		{
			if (zoomFactor > Constants.MaxZoomFactor)
				zoomFactor = Constants.MaxZoomFactor;
			else if (zoomFactor < Constants.MinZoomFactor) zoomFactor = Constants.MinZoomFactor;

			// Without a ScrollViewer the clamped value is neither stored nor applied.
			if (this.ScrollViewer == null) return;

			this.viewmodel.CurrentZoom = zoomFactor;

			if (this.viewmodel?.Pages == null) return;

			foreach (ImagePageViewModel page in this.viewmodel.Pages)
			{
				page.RefreshSize();
			}

			this.viewmodel.CurrentPageViewModel.RefreshImage();
			this.GotoPage(this.viewmodel.CurrentPageIndex);

			// The other pages reload their images off the UI thread; the current page was
			// refreshed above.
			Task.Run(() =>
			{
				if (this.viewmodel?.Pages == null) return;

				foreach (ImagePageViewModel page in this.viewmodel.Pages)
				{
					if (page.Equals(this.viewmodel.CurrentPageViewModel)) continue;
					page.RefreshImage();
				}
			});
		}

		public void Zoom(double zoomFactor)
		{
			this.ZoomInternal(zoomFactor);
		}

		public void ZoomIn()
		{
			this.ZoomInternal(this.viewmodel.CurrentZoom + Constants.ZoomStep);
		}

		public void ZoomOut()
		{
			this.ZoomInternal(this.viewmodel.CurrentZoom - Constants.ZoomStep);
		}

		/// <summary>
		/// Fits the widest page row, leaving room for the vertical scrollbar when it shows plus a
		/// 10-pixel margin. For example, a 1010-wide control with no scrollbar and a 500-wide row
		/// gives a factor of 2.
		/// </summary>
		public void ZoomToWidth()
		{
			double extraWidth = (this.ScrollViewer != null &&
								 this.ScrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
				? SystemParameters.VerticalScrollBarWidth
				: 0;
			extraWidth += 10;
			this.ZoomInternal((this.ActualWidth - extraWidth) / this.viewmodel.PageRowBounds.Max(bound => bound.Size.Width));
		}

		public void ZoomToHeight()
		{
			double extraHeight = (this.ScrollViewer != null &&
								  this.ScrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
				? SystemParameters.HorizontalScrollBarHeight
				: 0;
			// Fits the tallest row in the same way as ZoomToWidth, but with no extra margin.
			this.ZoomInternal((this.ActualHeight - extraHeight) / this.viewmodel.PageRowBounds.Max(bound => bound.Size.Height));
		}

		/// <summary>
		/// pageNumber is a zero-based index into Items. Until containers are generated, the page
		/// waits in pendingPage for a StatusChanged handler.
		/// </summary>
		public void GotoPage(int pageNumber)
		{
			// Selection, scrolling and focus are deferred to Render priority, and the list is made
			// visible only after it has been positioned.
			if (this.Pages.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
				{
					this.Pages.SelectedItem = this.Pages.Items.GetItemAt(pageNumber);
					this.Pages.ScrollIntoView(this.Pages.SelectedItem);
					var item = this.Pages.ItemContainerGenerator.ContainerFromIndex(pageNumber) as ListBoxItem;
					item?.Focus();
					this.Pages.Visibility = Visibility.Visible;
				}));
			}
			else
			{
				this.pendingPage = pageNumber;
				this.Pages.ItemContainerGenerator.StatusChanged += this.ItemContainerGeneratorStatusChanged;
			}
		}

		private void ItemContainerGeneratorStatusChanged(object sender, EventArgs e)
		{
			if (this.Pages.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
			{
				// Detached on the first ContainersGenerated, so the handler runs once for each
				// waiting GotoPage; each goes to the last page asked for.
				this.Pages.ItemContainerGenerator.StatusChanged -= this.ItemContainerGeneratorStatusChanged;
				this.GotoPage(this.pendingPage);
			}
		}

		public void GotoPreviousPage()
		{
			this.viewmodel.GotoPage(this.viewmodel.CurrentPageIndex - 1);
		}

		public void GotoNextPage()
		{
			this.viewmodel.GotoPage(this.viewmodel.CurrentPageIndex + 1);
		}

		public void ActualSize()
		{
			this.Zoom(1);
		}

		private void Pages_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
		}
	}
}
