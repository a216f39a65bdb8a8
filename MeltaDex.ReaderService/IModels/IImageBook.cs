using System;
using System.Windows;
using System.Windows.Media.Imaging;
using MeltaDex.ReaderService.Models;

namespace MeltaDex.ReaderService.IModels
{
    /// <summary>
    /// A book of page images.
    /// </summary>
    public interface IImageBook : IBaseBook
    {
        /// <summary>
        /// The pixel size of every page.
        /// </summary>
        Size[] Sizes { get; }

        double MaxImageWidth { get; }

        double MaxImageHeight { get; }

        int NumberOfPages { get; }

        IBaseImageProvider CreateImageProvider(PageRowBound[] pageRowBounds, PageDisplaySettings settings);

        int GetImagePosition();

        void SetImagePosition(int index);
    }

    /// <summary>
    /// Decodes pages at the zoom of its Settings and keeps them in a cache: a page under its index
    /// ("4"), a thumbnail under the index and "t" ("4t").
    /// </summary>
    public interface IBaseImageProvider : IDisposable
    {
        PageDisplaySettings Settings { get; }

        bool ContainsInCache(string key);

        BitmapSource GetFromCache(string key);

        void RemoveFromCache(string key);

        /// <summary>
        /// Decodes the page into the cache; null when it can't be decoded.
        /// </summary>
        BitmapSource ExtractBitmapSourceCache(int index);

        BitmapSource ExtractThumbBitmapSource(int index, Size size);

        /// <summary>
        /// Width of the page at the current zoom and rotation.
        /// </summary>
        double GetWidth(int index);

        double GetHeight(int index);
    }
}
