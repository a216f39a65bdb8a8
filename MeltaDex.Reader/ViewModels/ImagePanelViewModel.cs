/*
 * Drives the display of an image book: it builds one ImagePageViewModel per page, all sharing one
 * image provider, and keeps the current page, chapter title, zoom mode and rotation in step with
 * the attached IImagePanelView. Page changes flow through CurrentPageIndex, which updates the
 * navigation guards and chapter title and then tells the view to go to the page;
 * SetCurrentPageIndex makes the same updates without moving the view. Zoom and navigation commands
 * mostly record a mode and call into the view. Deactivation disposes and drops the provider, after
 * which pages report empty images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using MeltaDex.Reader.Common;
using MeltaDex.Reader.IViews;
using MeltaDex.ReaderService.Common;
using MeltaDex.ReaderService.EpubLibrary;
using MeltaDex.ReaderService.Helpers;
using MeltaDex.ReaderService.IModels;
using MeltaDex.ReaderService.Models;
using Constants = MeltaDex.ReaderService.Helpers.Constants;

namespace MeltaDex.Reader.ViewModels
{
	public class ImagePanelViewModel : BaseBookViewModel
	{
		public Thickness PageMargin { get; set; } = new Thickness(0, 2, 0, 2);

		public ImagePanelViewModel(IImageBook book) : base(book)
		{
			// Row bounds come from the book's page sizes and the 2-unit top and bottom margin, and
			// the provider is built from them before CreatePages, which returns without pages when
			// no provider exists.
			PageRowBounds = BaseImageProvider.CalculatePageRowBounds(ImageBook.Sizes, PageMargin);
			ImageProvider = ImageBook.CreateImageProvider(PageRowBounds, new PageDisplaySettings(1, HorizontalMargin,
					ImageRotation.None, 1, false));
			CreatePages();
		}

		/// <summary>
		/// Create pages via page count
		/// </summary>
		public void CreatePages()
		{
			// Each page view model gets this panel as parent, so all of them read the current
			// ImageProvider through it; calling this again replaces the whole list.
			if (ImageProvider == null) return;
			Pages = new List<ImagePageViewModel>();
			for (int i = 0; i < NumberOfPages; i++)
			{
				var page = new ImagePage(i);
				var pageViewModel = new ImagePageViewModel(this, page);
				Pages.Add(pageViewModel);
			}
		}

		protected override async Task OnInitializedAsync(CancellationToken cancellationToken)
		{
			await base.OnInitializedAsync(cancellationToken);
			// Restores the saved reading position once base initialization has finished; the
			// setter then moves the view to that page.
			CurrentPageIndex = ImageBook.GetImagePosition();
		}

		protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
		{
			DisposeImageProvider();
			ImageProvider = null;
			return base.OnDeactivateAsync(close, cancellationToken);
		}

		public override void SaveBookInfo()
		{
			// The current index is written to the book before the base class saves its info.
			ImageBook.SetImagePosition(CurrentPageIndex);
			base.SaveBookInfo();
		}

		public void DisposeImageProvider()
		{
			ImageProvider?.Dispose();
		}

		#region View
		protected override void OnViewAttached(object view, object context)
		{
			base.OnViewAttached(view, context);
			InnerPanelView = view as IViews.IImagePanelView;
		}

		protected override void OnViewLoaded(object view)
		{
			base.OnViewLoaded(view);
		}
		#endregion

		public IImageBook ImageBook => Book as IImageBook;

		IImagePanelView innerPanelView;

		public IImagePanelView InnerPanelView
		{
			get { return innerPanelView; }
			set
			{
				innerPanelView = value;
				NotifyOfPropertyChange(() => InnerPanelView);
			}
		}

		public IBaseImageProvider ImageProvider { get; set; }

		public double FullWidth => ImageBook.MaxImageWidth * 2;

		public double Height => ImageBook.MaxImageHeight;

		public double Width => ImageBook.MaxImageWidth;

		public int RealPageIndex => CurrentPageIndex + 1;

		int gotoPageIndex = 0;
		/// <summary>
		/// Stored 0-based and shown 1-based: entering 5 stores 4, and GotoInputPage turns it back
		/// into page index 4.
		/// </summary>
		public int GotoPageIndex
		{
			get
			{
				return gotoPageIndex + 1;
			}
			set
			{
				gotoPageIndex = value - 1;
			}
		}


		public int NumberOfPages => ImageBook.NumberOfPages;

		/// <summary>
		/// Horizontal margin
		/// </summary>
		public double HorizontalMargin => PageMargin.Right;

		public PageRowBound[] PageRowBounds { get; set; }

		/// <summary>
		/// Current displayed page index
		/// </summary>
		int currentPageIndex = 0;
		public int CurrentPageIndex
		{
			get { return currentPageIndex; }
			set
			{
				// Setting the same index does nothing. GotoPage sets this property again with the
				// coerced index; if coercion returns the same index, that inner set is a no-op and
				// only the view is moved.
				if (currentPageIndex != value)
				{
					currentPageIndex = value;
					gotoPageIndex = value;
					NotifyOfPropertyChange(() => CurrentPageIndex);
					UpdateStateNavigation();
					SetCurrentChapterTitle(true, CurrentPageIndex);
					NotifyOfPropertyChange(() => CurrentRightPageIndex);
					GotoPage(value);
				}
			}
		}

		public void SetCurrentPageIndex(int value)
		{
			// Makes the same updates as the CurrentPageIndex setter, but without calling GotoPage,
			// so the view is not told to move and no equality check is made.
			currentPageIndex = value;
			gotoPageIndex = value;
			NotifyOfPropertyChange(() => CurrentPageIndex);
			UpdateStateNavigation();
			SetCurrentChapterTitle(true, CurrentPageIndex);
			NotifyOfPropertyChange(()=>CurrentRightPageIndex);
		}

		/// <summary>
		/// Current right page index
		/// </summary>
		public int CurrentRightPageIndex
		{
			get { return CurrentPageIndex; }
			set
			{
				// Negative values such as -1 are ignored, but the notification is still raised so
				// the binding goes back to the current index.
				if (value > -1) CurrentPageIndex = value;
				NotifyOfPropertyChange(()=>CurrentRightPageIndex);
			}
		}

		public ImagePageViewModel CurrentPageViewModel => Pages?.ToList()[CurrentPageIndex];

		public IList<ImagePageViewModel> Pages { get; set; }

		public void Loaded()
		{
			SetView();
		}

		#region Page control
		public void GotoPage(int pageNumber)
		{
			pageNumber = pageNumber.CoerceIndex(NumberOfPages);
			CurrentPageIndex = pageNumber;
			InnerPanelView?.GotoPage(pageNumber);
		}

		public void GotoInputPage()
		{
			GotoPage(GotoPageIndex - 1);
		}
		#endregion

		/// <summary>
		/// Goto chapter
		/// </summary>
		/// <param name="bookChapter"></param>
		public override void GotoChapter(IBookChapter bookChapter)
		{
			int page = 0;

			// Chapter sources hold page numbers as text; a source that does not parse moves
			// nowhere. The flag keeps SetCurrentChapterTitle from running its own lookup while
			// GotoPage runs, and only this chapter is then selected.
			if (int.TryParse(bookChapter.Source, out page))
			{
				isNotLightChapter = true;
				GotoPage(page);
				isNotLightChapter = false;
				CurrentChapterTitle = bookChapter.Title;
				EventAggregator.Publish(new ChapterMessage(Messages.SelectChapter, bookChapter), action => Task.Factory.StartNew(action));
			}
		}

		public void SetCurrentChapterTitle(bool isSet, int page)
		{
			if (isNotLightChapter) return;

			try
			{
				// Finds every table-of-contents entry at any depth whose source parses to this
				// page; the first one gives the title, and a SelectChapter message is published
				// for each, on a new task. With no match the title stays as it was; any exception
				// is written to the console and swallowed.
				var bookChapters = Book.TableOfContents.Flatten(ch => ch.Children).Where(ch =>
				{
					int b;
					if (int.TryParse(ch.Source, out b))
					{
						return (b == page);
					}
					return false;
				});

				var matchingChapters = bookChapters as BookChapter[] ?? bookChapters.ToArray();
				var bookChapter = matchingChapters.FirstOrDefault();
				if (bookChapter != null) CurrentChapterTitle = bookChapter.Title;
				{
					foreach (BookChapter chapter in matchingChapters)
					{
						EventAggregator.Publish(new ChapterMessage(Messages.SelectChapter, chapter),
							action => Task.Factory.StartNew(action));
					}
				}

			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}
		#region Navigation
		public override void NextPage()
		{
			InnerPanelView.GotoNextPage();
		}

		/// <summary>
		/// With 10 pages, Next and Last are enabled for indices 0 to 8, and Previous and First for
		/// 1 to 9.
		/// </summary>
		public override bool CanNextPage => CurrentPageIndex < NumberOfPages - 1;

		public override void PreviousPage()
		{
			InnerPanelView.GotoPreviousPage();
		}

		public override bool CanPreviousPage => CurrentPageIndex > 0;

		public override void FirstPage()
		{
			GotoPage(0);
		}

		public override bool CanFirstPage => CurrentPageIndex > 0;

		public override void LastPage()
		{
			GotoPage(NumberOfPages - 1);
		}

		public override bool CanLastPage => CurrentPageIndex < NumberOfPages - 1;

		public void UpdateStateNavigation()
		{
			NotifyOfPropertyChange(() => GotoPageIndex);
			NotifyOfPropertyChange(() => RealPageIndex);
			NotifyOfPropertyChange(() => CanNextPage);
			NotifyOfPropertyChange(() => CanPreviousPage);
			NotifyOfPropertyChange(() => CanFirstPage);
			NotifyOfPropertyChange(() => CanLastPage);
		}
		#endregion

		#region Zoom
		public double CurrentZoom
		{
			get
			{
				// Without a provider the zoom reads as 1 and writes are dropped.
				return ImageProvider?.Settings.ZoomFactor ?? 1;
			}
			set
			{
				if (ImageProvider != null) ImageProvider.Settings.ZoomFactor = value;
			}
		}

		public ZoomType ZoomType
		{
			get
			{
				return SettingsController.ZoomType;
			}
			set
			{
				SettingsController.ZoomType = value;
			}
		}

		public void ZoomIn()
		{
			// Manual zooming switches the mode to FixZoom before the view changes scale.
			ZoomType = ZoomType.FixZoom;
			InnerPanelView.ZoomIn();
		}

		public void ZoomOut()
		{

			ZoomType = ZoomType.FixZoom;
			InnerPanelView.ZoomOut();
		}

		public void Zoom(double zoomFactor)
		{
			ZoomType = ZoomType.FixZoom;
			InnerPanelView.Zoom(zoomFactor);
		}

		public void ZoomToWidth()
		{
			// Without a view, these fit commands return without changing the stored mode.
			if (InnerPanelView != null)
			{
				ZoomType = ZoomType.FitToWidth;
				InnerPanelView.ZoomToWidth();
			}
		}

		public void ZoomToHeight()
		{
			if (InnerPanelView != null)
			{
				ZoomType = ZoomType.FitToPage;
				InnerPanelView.ZoomToHeight();
			}
		}

		public void ZoomToActualSize()
		{
			if (InnerPanelView != null)
			{
				ZoomType = ZoomType.ActualSize;
				InnerPanelView.ActualSize();
			}
		}

		public void SetFixedZoom()
		{
			ZoomType = ZoomType.FixZoom;
		}
		#endregion

		public Size FoldSize
		{
			get
			{
				// One sixth of the largest page size: 1200 by 1800 gives 200 by 300; if either
				// side is 20 or less, 10 by 10 is used.
				if (ImageBook.MaxImageHeight > 20 && ImageBook.MaxImageWidth > 20)
				{
					return new Size
					{
						Height = ImageBook.MaxImageHeight / 6,
						Width = ImageBook.MaxImageWidth / 6
					};
				}
				return new Size(10, 10);
			}
		}

		public void SetView()
		{
			// Applies the stored zoom mode again once the view is loaded; FixZoom leaves the
			// view's current scale, and an undefined mode throws.
			switch (ZoomType)
			{
				case ZoomType.FixZoom:
					break;
				case ZoomType.FitToWidth:
					ZoomToWidth();
					break;
				case ZoomType.FitToPage:
					ZoomToHeight();
					break;
				case ZoomType.ActualSize:
					ZoomToActualSize();
					break;
				default:
					throw new ArgumentOutOfRangeException();

			}
		}

		#region CurrentChapterTitle

		string currentChapterTitle;

		public string CurrentChapterTitle
		{
			get { return currentChapterTitle; }
			set
			{
				currentChapterTitle = value;
				NotifyOfPropertyChange(() => CurrentChapterTitle);
			}
		}

		#endregion

		#region Rotation

		ImageRotation rotation;

		public ImageRotation Rotation
		{
			get { return rotation; }
			set
			{
				rotation = value;
				NotifyOfPropertyChange(() => Rotation);
				Rotate(value);
			}
		}

		/// <summary>
		/// This methot is action to Rotate view
		/// </summary>
		public void Rotate(ImageRotation rotation)
		{
			// The provider decodes the pages turned: its cache is cleared and the pages are made again.
			ImageProvider.Settings.Rotation = rotation;
			DisposeImageProvider();
			CreatePages();
			NotifyOfPropertyChange(() => Pages);
		}
		/// <summary>
		/// Sets next angle
		/// </summary>
		public void RotateRight()
		{
			// Steps to the next enum value and wraps to 0 after the value equal to the member
			// count minus one, so it relies on the values running 0, 1, 2 and so on.
			if (Rotation < (ImageRotation)(Enum.GetValues(typeof(ImageRotation)).Length - 1))
				Rotation++;
			else
				Rotation = 0;
		}
		/// <summary>
		/// Sets previous angle
		/// </summary>
		public void RotateLeft()
		{
			// Steps back, wrapping from 0 to Rotate270.
			if (Rotation > 0)
				Rotation--;
			else
				Rotation = ImageRotation.Rotate270;
		}
		#endregion

		double opBorder = 0;

		/// <summary>
		/// This variable is true if goto chapter
		/// </summary>
		bool isNotLightChapter = false;
	}
}
