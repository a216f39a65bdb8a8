using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using MeltaDex.ReaderService.IModels;

namespace MeltaDex.ReaderService.Models
{
    /// <summary>
    /// Decodes the pages of an image book at the zoom of its settings. Decoded pages are frozen,
    /// so a page decoded on a worker thread can be shown on the UI thread.
    /// </summary>
    public class BaseImageProvider : IBaseImageProvider
    {
        readonly Func<int, Stream> openPage;
        readonly PageRowBound[] pageRowBounds;
        readonly ConcurrentDictionary<string, BitmapSource> cache = new ConcurrentDictionary<string, BitmapSource>();

        public BaseImageProvider(Func<int, Stream> openPage, PageRowBound[] pageRowBounds, PageDisplaySettings settings)
        {
            this.openPage = openPage;
            this.pageRowBounds = pageRowBounds;
            Settings = settings;
        }

        public static PageRowBound[] CalculatePageRowBounds(Size[] sizes, Thickness margin)
        {
            return sizes.Select(size => new PageRowBound(size, margin.Top + margin.Bottom, margin.Left + margin.Right)).ToArray();
        }

        public PageDisplaySettings Settings { get; }

        public bool ContainsInCache(string key) => cache.ContainsKey(key);

        public BitmapSource GetFromCache(string key) => cache.TryGetValue(key, out var bitmap) ? bitmap : null;

        public void RemoveFromCache(string key) => cache.TryRemove(key, out _);

        public BitmapSource ExtractBitmapSourceCache(int index)
        {
            var bitmap = Decode(index, pageRowBounds[index].Size.Width * Settings.ZoomFactor);
            if (bitmap != null) cache[index.ToString()] = bitmap;
            return bitmap;
        }

        public BitmapSource ExtractThumbBitmapSource(int index, Size size)
        {
            var page = pageRowBounds[index].Size;
            var bitmap = Decode(index, page.Width * Math.Min(size.Width / page.Width, size.Height / page.Height));
            if (bitmap != null) cache[index + "t"] = bitmap;
            return bitmap;
        }

        public double GetWidth(int index) => (IsTurned ? pageRowBounds[index].Size.Height : pageRowBounds[index].Size.Width) * Settings.ZoomFactor;

        public double GetHeight(int index) => (IsTurned ? pageRowBounds[index].Size.Width : pageRowBounds[index].Size.Height) * Settings.ZoomFactor;

        bool IsTurned => Settings.Rotation == ImageRotation.Rotate90 || Settings.Rotation == ImageRotation.Rotate270;

        BitmapSource Decode(int index, double width)
        {
            try
            {
                using (var stream = openPage(index))
                {
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.StreamSource = stream;
                    bitmap.DecodePixelWidth = Math.Max(1, (int)Math.Round(width));
                    bitmap.Rotation = (Rotation)Settings.Rotation;
                    bitmap.EndInit();
                    bitmap.Freeze();
                    return bitmap;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Dispose()
        {
            cache.Clear();
        }
    }
}
