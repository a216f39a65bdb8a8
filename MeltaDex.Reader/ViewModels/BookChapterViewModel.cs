/*
 * Wraps one BookChapter for the contents panel and builds its whole sub-tree when constructed,
 * with every node holding the same book screen.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using MeltaDex.ReaderService.EpubLibrary;

namespace MeltaDex.Reader.ViewModels
{
    /// <summary>
    /// One entry of a book's contents; choosing it opens the chapter in the book's screen.
    /// </summary>
    public class BookChapterViewModel : PropertyChangedBase
    {
        private readonly BaseBookViewModel bookViewModel;
        private bool isSelected;

        public BookChapterViewModel(BookChapter chapter, BaseBookViewModel bookViewModel)
        {
            Chapter = chapter;
            this.bookViewModel = bookViewModel;
            // The children are copied once here, so entries added to the chapter later do not
            // appear.
            Children = chapter.Children.Select(child => new BookChapterViewModel(child, bookViewModel)).ToList();
        }

        public BookChapter Chapter { get; }

        public string Title => Chapter.Title;

        public List<BookChapterViewModel> Children { get; }

        /// <summary>
        /// Written by the book screen when a SelectChapter message names this node's chapter.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public void GotoChapter()
        {
            // The screen's override decides what opening a chapter does; the base screen ignores
            // it.
            bookViewModel.GotoChapter(Chapter);
        }
    }
}
