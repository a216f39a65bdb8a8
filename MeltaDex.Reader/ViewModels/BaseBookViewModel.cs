using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using MeltaDex.Reader.Common;
using MeltaDex.ReaderService.Helpers;
using MeltaDex.ReaderService.IModels;

namespace MeltaDex.Reader.ViewModels
{
    /// <summary>
    /// What every book screen shares: the book, its contents as chapter view models (the one a
    /// SelectChapter message names is marked), the contents panel, leaving the book and adding it
    /// to the host's library. Navigation is virtual; a screen overrides what it offers.
    /// </summary>
    public class BaseBookViewModel : Screen, IHandle<ChapterMessage>
    {
        private bool isNavPanelVisible;
        private bool isCanAddToLibrary;

        public BaseBookViewModel(IBaseBook book)
        {
            Book = book;
            BookChapterCollection = book.TableOfContents.Select(chapter => new BookChapterViewModel(chapter, this)).ToList();
            EventAggregator = IoC.Get<IEventAggregator>();
            EventAggregator.SubscribeOnPublishedThread(this);
        }

        public IBaseBook Book { get; }

        public IEventAggregator EventAggregator { get; }

        public List<BookChapterViewModel> BookChapterCollection { get; }

        public bool IsTOCEnabled => BookChapterCollection.Any();

        public bool IsNavPanelVisible
        {
            get { return isNavPanelVisible; }
            set
            {
                isNavPanelVisible = value;
                NotifyOfPropertyChange(() => IsNavPanelVisible);
            }
        }

        /// <summary>
        /// Set by a host that handles the AddToLibrary message.
        /// </summary>
        public bool IsCanAddToLibrary
        {
            get { return isCanAddToLibrary; }
            set
            {
                isCanAddToLibrary = value;
                NotifyOfPropertyChange(() => IsCanAddToLibrary);
                NotifyOfPropertyChange(() => CanAddToLibrary);
            }
        }

        public bool CanAddToLibrary => IsCanAddToLibrary;

        public void AddToLibrary()
        {
            EventAggregator.PublishOnUIThread(new BookMessage(Messages.AddToLibrary, Book.FilePath));
        }

        /// <summary>
        /// Leaves the book: the screen closes in its conductor. An image panel is the item of its
        /// ImageBookViewModel, so there the image book closes.
        /// </summary>
        public virtual void Back()
        {
            ((Parent as ImageBookViewModel) as IClose ?? this).TryCloseAsync();
        }

        /// <summary>
        /// Stores the reading position; each kind of book stores its own.
        /// </summary>
        public virtual void SaveBookInfo()
        {
        }

        public virtual void NextPage()
        {
        }

        public virtual bool CanNextPage => false;

        public virtual void PreviousPage()
        {
        }

        public virtual bool CanPreviousPage => false;

        public virtual void FirstPage()
        {
        }

        public virtual bool CanFirstPage => false;

        public virtual void LastPage()
        {
        }

        public virtual bool CanLastPage => false;

        public virtual void NextChapter()
        {
        }

        public virtual bool CanNextChapter => false;

        public virtual void PreviousChapter()
        {
        }

        public virtual bool CanPreviousChapter => false;

        public virtual void GotoChapter(IBookChapter bookChapter)
        {
        }

        public Task HandleAsync(ChapterMessage message, CancellationToken cancellationToken)
        {
            if (message.Messages == Messages.SelectChapter)
            {
                foreach (var chapter in BookChapterCollection.Flatten(c => c.Children))
                {
                    chapter.IsSelected = chapter.Chapter == message.Chapter;
                }
            }
            return Task.CompletedTask;
        }
    }
}
