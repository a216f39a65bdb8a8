using System;
using System.IO;
using System.Linq;
using MeltaDex.ReaderService.EpubLibrary;
using MeltaDex.ReaderService.IModels;

namespace MeltaDex.ReaderService.Models
{
    /// <summary>
    /// Knows the formats the reader opens, by extension (with its dot, in lower case).
    /// </summary>
    public static class BookFactory
    {
        static readonly string[] htmlExtensions = { ".html", ".htm", ".xhtml" };
        static readonly string[] audioExtensions = { ".mp3", ".wav" };

        public static bool IsAudioBook(string extension) => audioExtensions.Contains(extension);

        public static bool IsReadableBook(string extension)
        {
            return extension == ".epub" || extension == ".cbz" || htmlExtensions.Contains(extension)
                || ImageBook.IsImage(extension) || IsAudioBook(extension);
        }

        /// <summary>
        /// Opens a book file, or a folder of pictures as an image book.
        /// </summary>
        public static IBaseBook CreateBook(string path)
        {
            if (Directory.Exists(path)) return new ImageBook(path);
            var extension = Path.GetExtension(path).ToLowerInvariant();
            if (!IsReadableBook(extension)) throw new NotSupportedException("The reader does not open " + extension + " files.");
            if (extension == ".epub") return new EpubBook(path);
            if (htmlExtensions.Contains(extension)) return new HtmlBook(path);
            if (IsAudioBook(extension)) return new AudioBook(path);
            return new ImageBook(path);
        }
    }
}
