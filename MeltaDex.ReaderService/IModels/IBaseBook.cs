using System.Collections.Generic;
using MeltaDex.ReaderService.EpubLibrary;

namespace MeltaDex.ReaderService.IModels
{
    /// <summary>
    /// What every opened book tells about itself.
    /// </summary>
    public interface IBaseBook
    {
        string Title { get; }

        /// <summary>
        /// The title, or the file name when the book has none.
        /// </summary>
        string DisplayTitle { get; }

        IEnumerable<IBaseAuthor> BaseAuthors { get; }

        string FilePath { get; }

        /// <summary>
        /// The extension in capitals, such as "EPUB" or "MP3".
        /// </summary>
        string FileType { get; }

        long Size { get; }

        /// <summary>
        /// Path of the cover image, or null.
        /// </summary>
        string SmallImage { get; }

        /// <summary>
        /// The folder the book's files are read from; relative chapter sources start here.
        /// </summary>
        string TempFolder { get; }

        int NumberOfContents { get; }

        List<BookChapter> TableOfContents { get; }
    }

    public interface IBaseAuthor
    {
        string Name { get; }
    }

    public interface IBookChapter
    {
        /// <summary>
        /// Where the chapter starts: a file relative to the book's TempFolder, with an optional
        /// "#anchor", or a page number for image books.
        /// </summary>
        string Source { get; }

        string Title { get; }
    }
}
