using System;
using Caliburn.Micro;
using MeltaDex.ReaderService.IModels;
using MeltaDex.ReaderService.Models;

namespace MeltaDex.Reader.ViewModels
{
    /// <summary>
    /// Opens a book file and makes the screen that reads it.
    /// </summary>
    public static class ViewModelFactory
    {
        /// <summary>
        /// An EPUB or HTML file gives an IHtmlBook, a comic archive, picture or folder of pictures an
        /// IImageBook, an MP3 or WAV file an IAudioBook; another file is refused.
        /// </summary>
        public static IBaseBook CreateBook(string filePath)
        {
            return BookFactory.CreateBook(filePath);
        }

        public static IScreen CreateBookViewModel(IBaseBook book)
        {
            if (book is IHtmlBook htmlBook) return new HtmlBookViewModel(htmlBook);
            if (book is IImageBook imageBook) return new ImageBookViewModel(imageBook);
            if (book is IAudioBook audioBook) return new AudioBookViewModel(audioBook);
            throw new NotSupportedException("No reader shows " + book.FileType + " books.");
        }
    }
}
