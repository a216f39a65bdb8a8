/*
 * Represents one page of an image book for the page views, fetching its bitmap lazily through the
 * parent panel's shared image provider. Reading ImageSource either returns the cached bitmap or
 * starts a background load and returns an empty bitmap; when the load ends, a change notification
 * makes the binding read it again. Full images are cached under the page index, e.g. "4", and
 * thumbnails under the index with a "t" suffix, "4t". Without a provider, images and sizes come
 * back empty or zero.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Threading.Tasks;
using Caliburn.Micro;
using MeltaDex.ReaderService.Common;
using MeltaDex.ReaderService.IModels;
using MeltaDex.ReaderService.Models;

namespace MeltaDex.Reader.ViewModels
{
	public class ImagePageViewModel:PropertyChangedBase
	{
		protected ImagePanelViewModel ImagePanelViewModel;

		private readonly ImagePage imagePage;

		public ImagePageViewModel(ImagePanelViewModel imagePanelViewModel, ImagePage page)
		{
			imagePage = page;
			ImagePanelViewModel = imagePanelViewModel;
		}

		bool isDownloaded = false;
		public bool IsDownloaded
		{
			get { return isDownloaded; }
			set
			{
				isDownloaded = value;
				NotifyOfPropertyChange(() => IsDownloaded);
			}
		}

		bool isFailed = false;
		public bool IsFailed
		{
			get { return isFailed; }
			set
			{
				isFailed = value;
				NotifyOfPropertyChange(() => IsFailed);
			}
		}

		/// <summary>
		/// Get page number
		/// </summary>
		public int Number => imagePage.Index + 1;

		public int Index => imagePage.Index;

		public Thickness Margin { get; set; }

		/// <summary>
		/// Get page bitmap source
		/// </summary>
		public BitmapSource ImageSource
		{
			get
			{
				// While a load is running, or after it failed, an empty bitmap is returned so that
				// repeated binding reads don't start another load.
				if (isProccesing || IsFailed)
					return new BitmapImage();
				if (ImagePanelViewModel?.ImageProvider?.ContainsInCache(imagePage.Index.ToString()) == true)
				{
					return ImagePanelViewModel?.ImageProvider?.GetFromCache(imagePage.Index.ToString());
				}
				LoadImage();
				return new BitmapImage();
			}
		}

		public BitmapSource ThumbImageSource
		{
			get
			{
				if (ImagePanelViewModel?.ImageProvider == null) return null;

				string thumbKey = $"{imagePage.Index}t";
				if (ImagePanelViewModel?.ImageProvider?.ContainsInCache(thumbKey) == true)
				{
					return ImagePanelViewModel?.ImageProvider?.GetFromCache(thumbKey);
				}
				return ImagePanelViewModel?.ImageProvider?.ExtractThumbBitmapSource(imagePage.Index, new Size(150, 150));
			}
		}

		bool isProccesing = false;

		private void LoadImage()
		{
			isProccesing = true;
			// The load runs on a worker task: any stale cache entry for this page is removed
			// first, then a null result marks the page failed, which stops further loads from
			// ImageSource.
			Task.Factory.StartNew(() =>
			{
				if (ImagePanelViewModel?.ImageProvider == null) return;

				ImagePanelViewModel?.ImageProvider?.RemoveFromCache(imagePage.Index.ToString());
				var res = ImagePanelViewModel?.ImageProvider?.ExtractBitmapSourceCache(imagePage.Index);
				if (res == null)
				{
					IsFailed = true;
				}
				else
				{
					IsDownloaded = true;
				}
			}).ContinueWith(prevTask =>
			{
				// If the provider was removed during the load, the method stops here, so
				// isProccesing stays set and ImageSource keeps returning an empty bitmap.
				if (ImagePanelViewModel?.ImageProvider == null) return;
				isProccesing = false;
				// Raising the change makes the binding read ImageSource again, now with the
				// processing flag cleared.
				NotifyOfPropertyChange(() => ImageSource);
			});
		}

		public void UnloadedImage(object arg)
		{
			// Only the full image is evicted; the thumbnail entry under the "t" key stays in the
			// cache.
			ImagePanelViewModel?.ImageProvider?.RemoveFromCache(imagePage.Index.ToString());
			IsDownloaded = false;
			System.Diagnostics.Debug.WriteLine(@"UnLoaded - {0}", imagePage.Index);
		}

		public virtual void RefreshSize()
		{
			NotifyOfPropertyChange(() => Width);
			NotifyOfPropertyChange(() => Height);
		}

		public virtual void RefreshImage()
		{
			if (ImagePanelViewModel?.ImageProvider == null) return;
			// Only pages already loaded are reloaded; clearing both flags first lets LoadImage
			// start even if a load was marked as running.
			if (IsDownloaded)
			{
				IsDownloaded = false;
				isProccesing = false;
				LoadImage();
			}
		}

		/// <summary>
		/// Width of image
		/// </summary>
		public double Width => ImagePanelViewModel?.ImageProvider?.GetWidth(imagePage.Index) ?? 0;

		/// <summary>
		/// MaxHeight of image
		/// </summary>
		public double Height => ImagePanelViewModel?.ImageProvider?.GetHeight(imagePage.Index) ?? 0;

		public override string ToString()
		{
			return $"Page {Number}; {Width}x{Height}";
		}

		public void Dispose()
		{
			if (ImagePanelViewModel != null)
			{
				// ImageProvider belongs to the panel and is shared by every page, so this detaches
				// it for all pages, not just this one.
				ImagePanelViewModel.ImageProvider = null;
				ImagePanelViewModel = null;
			}
		}
	}
}
