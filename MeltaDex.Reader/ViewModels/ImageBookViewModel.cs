/*
 * Wraps an image book's ImagePanelViewModel as the conductor that toolbar and menu bindings talk
 * to. Most members forward to the panel and then raise change notifications so Caliburn guards and
 * bindings read their state again. The panel is created in the constructor, activated when this
 * view attaches, and deactivated with close when this screen deactivates. The chosen layout (flip,
 * list or slider) and the zoom mode are kept in SettingsController rather than in this screen.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using MeltaDex.Reader.Common;
using MeltaDex.ReaderService.Common;
using MeltaDex.ReaderService.IModels;

namespace MeltaDex.Reader.ViewModels
{
	public class ImageBookViewModel : Conductor<IScreen>
	{
		public ImagePanelViewModel ImagePanelViewModel { get; }

		public ImageBookViewModel(IImageBook book)
		{
			ImagePanelViewModel = new ImagePanelViewModel(book);
		}

		protected override Task OnInitializedAsync(CancellationToken cancellationToken)
		{
			return base.OnInitializedAsync(cancellationToken);
		}

		protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
		{
			// Closing the panel runs its OnDeactivateAsync, which disposes the image provider;
			// Pages is then cleared so the panel no longer holds the page view models.
			this.DeactivateItem(ActiveItem, true);
			if (ImagePanelViewModel != null) ImagePanelViewModel.Pages = null;
			return Task.CompletedTask;
		}

		protected override void OnViewLoaded(object view)
		{
			base.OnViewLoaded(view);
		}

		protected override void OnViewAttached(object view, object context)
		{
			base.OnViewAttached(view, context);
			// Activating the panel starts its lifecycle; on first activation its
			// OnInitializedAsync restores the saved page position from the book.
			this.ActivateItem(ImagePanelViewModel);
		}

		public string ViewContext
		{
			get
			{
				// Maps the stored number to a view context name: 2 is FlipView, 1 is ListView, 0
				// is SliderView, and any other stored number falls back to SliderView.
				switch (SettingsController.ImageViewType)
				{
					case 2:
						return "FlipView";
					case 1:
						return "ListView";
					case 0:
						return "SliderView";
					default:
						return "SliderView";
				}
			}
			set
			{
				// An unrecognized name leaves the setting unchanged, but the notification below is
				// still raised.
				switch (value)
				{
					case "FlipView":
						SettingsController.ImageViewType = 2;
						break;
					case "ListView":
						SettingsController.ImageViewType = 1;
						break;
					case "SliderView":
						SettingsController.ImageViewType = 0;
						break;
				}
				NotifyOfPropertyChange(() => ViewContext);

			}
		}

		#region Change view

		DelegateCommand changeView;
		public DelegateCommand ChangeView
			=> changeView ?? (changeView = new DelegateCommand(ChangeViewMethod, CanChangeView));

		/// <summary>
		/// Change Image View
		/// </summary>
		/// <param name="obj"></param>
		public void ChangeViewMethod(object obj)
		{
			// The command parameter uses the same numbers as the setting; Convert.ToInt32 turns a
			// null parameter into 0 (SliderView), and numbers outside 0 to 2 change nothing.
			switch (Convert.ToInt32(obj))
			{
				case 2:
					ViewContext = "FlipView";
					break;
				case 1:
					ViewContext = "ListView";
					break;
				case 0:
					ViewContext = "SliderView";
					break;
			}
			// Re-evaluates the command's CanExecute so the button for the view just chosen becomes
			// disabled and the others enabled.
			UpdateState();
		}

		private bool CanChangeView(object obj)
		{
			if (ImagePanelViewModel == null) return true;
			// Enabled only for a view other than the current one: with ListView showing, parameter
			// 1 gives false and 0 or 2 give true; unknown numbers give false.
			switch (Convert.ToInt32(obj))
			{
				case 2:
					return ViewContext != "FlipView";
				case 1:
					return ViewContext != "ListView";
				case 0:
					return ViewContext != "SliderView";
			}
			return false;
		}
		#endregion

		public List<BookChapterViewModel> BookChapterCollection
			=> ImagePanelViewModel?.BookChapterCollection;

		public IViews.IImagePanelView InnerPanelView
		{
			get
			{
				return ImagePanelViewModel?.InnerPanelView;
			}
		}

		public bool IsNavPanelVisible
		{
			get
			{
				return ImagePanelViewModel != null && ImagePanelViewModel.IsNavPanelVisible;
			}
			set
			{
				if (ImagePanelViewModel != null) ImagePanelViewModel.IsNavPanelVisible = value;
			}
		}

		public void UpdateState()
		{
			ChangeView.InvalidateCanExecute();
		}

		#region Zoom

		public ZoomType ZoomType
		{
			get
			{
				// Without a panel the mode reports ActualSize and the setter does nothing.
				if (ImagePanelViewModel != null) return ImagePanelViewModel.ZoomType;
				return ZoomType.ActualSize;
			}
			set
			{
				if (ImagePanelViewModel != null)
				{
					ImagePanelViewModel.ZoomType = value;
					NotifyOfPropertyChange(() => ZoomType);
				}
			}
		}

		public string ZoomFactor
		{
			// A CurrentZoom of 1.25 gives "125%"; the panel reports 1 when it has no image
			// provider, so a deactivated book shows "100%".
			get { return string.Format("{0}%", Math.Round((ImagePanelViewModel?.CurrentZoom ?? 0) * 100)); }
		}

		bool isZoomFactorChanged = false;
		public bool IsZoomFactorChanged
		{
			get { return isZoomFactorChanged; }
			set
			{
				isZoomFactorChanged = value;
				NotifyOfPropertyChange(() => IsZoomFactorChanged);
			}
		}

		#region Public Methods

		/// <summary>
		/// Each zoom command forwards to the panel, which records the new mode and tells the view
		/// to zoom, and then UpdateZoomState refreshes the displayed factor and the three CanZoomTo
		/// guards.
		/// </summary>
		public void ZoomIn()
		{
			ImagePanelViewModel?.ZoomIn();

			UpdateZoomState();
		}

		public void ZoomOut()
		{
			ImagePanelViewModel?.ZoomOut();

			UpdateZoomState();
		}

		public void Zoom(double zoomFactor)
		{
			ImagePanelViewModel?.Zoom(zoomFactor);

			UpdateZoomState();
		}

		public void ZoomToWidth()
		{
			ImagePanelViewModel?.ZoomToWidth();

			UpdateZoomState();
		}
		/// <summary>
		/// Check can press button
		/// </summary>
		public bool CanZoomToWidth => ZoomType != ZoomType.FitToWidth;

		public void ZoomToHeight()
		{
			ImagePanelViewModel?.ZoomToHeight();

			UpdateZoomState();
		}
		/// <summary>
		/// Check can press button
		/// </summary>
		public bool CanZoomToHeight => ZoomType != ZoomType.FitToPage;

		public void ZoomToActualSize()
		{
			ImagePanelViewModel?.ZoomToActualSize();

			UpdateZoomState();
		}
		/// <summary>
		/// Check can press button
		/// </summary>
		public bool CanZoomToActualSize => ZoomType != ZoomType.ActualSize;

		/// <summary>
		/// Update state ZoomType, CanZoomToActualSize, CanZoomToHeight, CanZoomToWidth, ZoomFactor
		/// </summary>
		public void UpdateZoomState()
		{
			// IsZoomFactorChanged is true only while these notifications are raised, so a handler
			// reacting to them can tell the change came from a zoom command; it is false again
			// afterwards.
			IsZoomFactorChanged = true;
			NotifyOfPropertyChange(() => ZoomType);
			NotifyOfPropertyChange(() => CanZoomToActualSize);
			NotifyOfPropertyChange(() => CanZoomToHeight);
			NotifyOfPropertyChange(() => CanZoomToWidth);
			NotifyOfPropertyChange(() => ZoomFactor);
			IsZoomFactorChanged = false;
		}
		#endregion

		#endregion

		#region Navigation
		/// <summary>
		/// Each navigation command forwards to the panel and then raises the four Can guards again;
		/// the panel's guards compare CurrentPageIndex with the page count.
		/// </summary>
		public void NextPage()
		{
			ImagePanelViewModel?.NextPage();

			UpdateStateNavigation();
		}

		public bool CanNextPage => ImagePanelViewModel?.CanNextPage ?? false;

		public void PreviousPage()
		{
			ImagePanelViewModel?.PreviousPage();

			UpdateStateNavigation();
		}

		public bool CanPreviousPage => ImagePanelViewModel?.CanPreviousPage ?? false;

		public void FirstPage()
		{
			ImagePanelViewModel?.FirstPage();

			UpdateStateNavigation();
		}

		public bool CanFirstPage => ImagePanelViewModel?.CanFirstPage ?? false;

		public void LastPage()
		{
			ImagePanelViewModel?.LastPage();

			UpdateStateNavigation();
		}

		public bool CanLastPage => ImagePanelViewModel?.CanLastPage ?? false;

		public void UpdateStateNavigation()
		{
			NotifyOfPropertyChange(() => CanNextPage);
			NotifyOfPropertyChange(() => CanPreviousPage);
			NotifyOfPropertyChange(() => CanFirstPage);
			NotifyOfPropertyChange(() => CanLastPage);
		}
		#endregion

		#region Book control

		public void Back()
		{
			// The current page index is written to the book before the panel's Back runs.
			ImagePanelViewModel.SaveBookInfo();
			ImagePanelViewModel.Back();
		}

		public bool IsTOCEnabled => ImagePanelViewModel?.IsTOCEnabled ?? false;

		public void AddToLibrary()
		{
			ImagePanelViewModel.AddToLibrary();
		}

		public bool CanAddToLibrary()
		{
			return ImagePanelViewModel.IsCanAddToLibrary;
		}
		#endregion
	}
}
