/*
 * Tree node of a table of contents, holding a title, the source it points to, and child entries
 * added to Children.
 */
using System;
using System.Collections.Generic;
using MeltaDex.ReaderService.IModels;

namespace MeltaDex.ReaderService.EpubLibrary
{
    /// <summary>
    /// One entry of a table of contents, with its sub-entries.
    /// </summary>
    public class BookChapter : IBookChapter
    {
        public BookChapter(string title, string source)
        {
            Title = title;
            Source = source;
        }

        public string Title { get; }

        public string Source { get; }

        public List<BookChapter> Children { get; } = new List<BookChapter>();
    }

    public class AudioBookChapter : BookChapter
    {
        /// <summary>
        /// An audio entry has no source and carries its playing time instead.
        /// </summary>
        public AudioBookChapter(string title, TimeSpan duration)
            : base(title, null)
        {
            Duration = duration;
        }

        public TimeSpan Duration { get; }
    }
}
