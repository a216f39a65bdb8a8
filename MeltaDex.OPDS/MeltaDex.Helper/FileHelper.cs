using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace MeltaDex.Helper
{
    public static class FileHelper
    {
        /// <summary>
        /// Book file extensions by media type (OPDS acquisition links name the format by media type).
        /// </summary>
        private static readonly Dictionary<string, string> ExtensionsByMime = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "application/epub+zip", "epub" },
            { "application/x-mobipocket-ebook", "mobi" },
            { "application/x-mobi8-ebook", "azw3" },
            { "application/vnd.amazon.ebook", "azw" },
            { "application/pdf", "pdf" },
            { "application/fb2+zip", "fb2.zip" },
            { "application/x-zip-compressed-fb2", "fb2.zip" },
            { "application/fb2", "fb2" },
            { "application/x-fictionbook+xml", "fb2" },
            { "text/fb2+xml", "fb2" },
            { "text/plain", "txt" },
            { "application/rtf", "rtf" },
            { "text/rtf", "rtf" },
            { "text/html", "html" },
            { "application/msword", "doc" },
            { "application/vnd.openxmlformats-officedocument.wordprocessingml.document", "docx" },
            { "image/vnd.djvu", "djvu" },
            { "image/x-djvu", "djvu" },
            { "application/x-cbz", "cbz" },
            { "application/vnd.comicbook+zip", "cbz" },
            { "application/x-cbr", "cbr" },
            { "application/vnd.ms-htmlhelp", "chm" },
        };

        /// <summary>
        /// The extension without a dot, e.g. "epub" for "application/epub+zip"; parameters after
        /// ";" are ignored. Null for a media type that is no book format.
        /// </summary>
        public static string GetExtensionByMime(string mime)
        {
            var type = mime?.Split(';')[0].Trim();
            return type != null && ExtensionsByMime.TryGetValue(type, out var extension) ? extension : null;
        }

        /// <summary>
        /// The same extension with its dot, ".epub"; null for a media type that is no book format.
        /// </summary>
        public static string GetFileExtensionByMime(string mime)
        {
            var extension = GetExtensionByMime(mime);
            return extension == null ? null : "." + extension;
        }

        /// <summary>
        /// A small label image showing the extension in capitals, e.g. "EPUB".
        /// </summary>
        public static object GetImageByExtension(string extension)
        {
            var text = new FormattedText(extension.TrimStart('.').ToUpperInvariant(), CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 10, Brushes.White, 1.0);
            var label = new DrawingGroup();
            label.Children.Add(new GeometryDrawing(Brushes.SteelBlue, null, new RectangleGeometry(new Rect(0, 0, text.Width + 6, text.Height + 2))));
            label.Children.Add(new GeometryDrawing(Brushes.White, null, text.BuildGeometry(new Point(3, 1))));
            var image = new DrawingImage(label);
            image.Freeze();
            return image;
        }
    }
}
