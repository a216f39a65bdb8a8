/*
 * Lets the user read an HTML-based book (IHtmlBook) chapter by chapter inside a web view, with
 * CurrentSegmentIndex marking the current content file. Chapter moves, restores and option changes
 * all end in GotoIndex, which builds the file path, sets CurrentUri and highlights the matching
 * table-of-contents entry through a ChapterMessage. Page turns run script in the view, and the
 * page script writes CurrentPage and TotalPages back as strings. IsDownloading is true during a
 * load and makes all four page and chapter commands report false. Back saves the segment index and
 * page, and Refresh reloads while carrying CurrentPage over through SettingsController.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using MeltaDex.Reader.Common;
using MeltaDex.Reader.IViews;
using MeltaDex.ReaderService.IModels;
using MeltaDex.ReaderService.Helpers;
using MeltaDex.ReaderService.Common;
using MeltaDex.ReaderService.EpubLibrary;
using System.IO;
using MeltaDex.Reader.Views;
using System;


namespace MeltaDex.Reader.ViewModels
{
    public class HtmlBookViewModel : BaseBookViewModel
    {
        private bool isFailed;
        private bool isDownloading;
        private string currentUri;
        private int currentSegmentIndex;
        private string currentPage;
        private string totalPages;
        private string currentChapterTitle;

        /// <summary>
        /// Set by PreviousChapter so that the next LastPage call jumps to the end of the chapter
        /// just loaded; cleared after one use.
        /// </summary>
        private bool isNexttoPrevchapter;
        private bool isLoading;

        public HtmlBookViewModel(IHtmlBook book)
            : base(book)
        {
        }


        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Raised before the saved position is restored. Unlike Refresh, this path does not
            // clear it again.
            SettingsController.IsSetCurrentPage = true;
            GotoPosition();
        }
        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            return base.OnDeactivateAsync(close, cancellationToken);
        }

        public override void Back()
        {
            // Saving runs on a background task and is not awaited, so base.Back continues at once.
            Task.Factory.StartNew(SaveBookInfo);
            base.Back();

        }

        public override void SaveBookInfo()
        {
            // Only the page script sets CurrentPage (HTML5 mode); without it page 0 is stored.
            int page;
            int.TryParse(CurrentPage, out page);
            HTMLBook.SetTextPosition(CurrentSegmentIndex, page);
            base.SaveBookInfo();
        }



        /// <summary>
        /// HTMLBookView is null if the view does not implement IHtmlBookView; page commands,
        /// Refresh and GotViewVocus call through it.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            HTMLBookView = view as IHtmlBookView;
        }
        public IHtmlBookView HTMLBookView
        {
            get;
            set;

        }
        public IHtmlBook HTMLBook
        {
            get
            {
                return Book as IHtmlBook;
            }

        }
        public int NumberOfContents
        {
            get
            {
                return Book.NumberOfContents;
            }
        }
        /// <summary>
        /// Records a failure and clears the loading flag, which makes the page and chapter commands
        /// report their own state again.
        /// </summary>
        public void SetError()
        {
            IsFailed = true;
            IsDownloading = false;
        }

        public bool IsFailed
        {
            get
            {
                return isFailed;
            }
            set
            {
                isFailed = value;
                NotifyOfPropertyChange(() => IsFailed);
            }
        }
        public bool IsDownloading
        {
            get
            {
                return isDownloading;
            }
            set
            {
                isDownloading = value;
                NotifyOfPropertyChange(() => IsDownloading);
            }
        }
        public string CurrentUri
        {
            get
            {
                return currentUri;
            }
            set
            {
                currentUri = value;
                NotifyOfPropertyChange(() => CurrentUri);
            }
        }
        public int CurrentSegmentIndex
        {
            get
            {
                return currentSegmentIndex;
            }
            set
            {
                // The page and chapter commands and DisplayCurrentSegment are all derived from
                // this index, so each is notified whenever it changes.
                currentSegmentIndex = value;
                NotifyOfPropertyChange(() => CurrentSegmentIndex);
                NotifyOfPropertyChange(() => CanNextPage);
                NotifyOfPropertyChange(() => CanPreviousPage);
                NotifyOfPropertyChange(() => DisplayCurrentSegment);
            }
        }
        public int DisplayCurrentSegment
        {
            get
            {
                // One-based for display: index 0 shows as 1.
                return currentSegmentIndex + 1;
            }
        }
        /// <summary>
        /// Stored as a string because the page script sets it. Each change re-evaluates the page
        /// buttons and the title, since the title includes the progress text.
        /// </summary>
        public string CurrentPage
        {
            get
            {
                return currentPage;
            }
            set
            {
                currentPage = value;
                NotifyOfPropertyChange(() => CurrentPage);
                UpdateStateButton();
                NotifyOfPropertyChange(() => CurrentChapterTitle);
            }
        }
        public string TotalPages
        {
            get
            {
                return totalPages;
            }
            set
            {
                totalPages = value;
                NotifyOfPropertyChange(() => TotalPages);
                UpdateStateButton();
                NotifyOfPropertyChange(() => CurrentChapterTitle);
            }
        }
        public string ProgressString
        {
            get
            {
                return string.Format(" - {0}/{1}", CurrentPage, TotalPages);
            }
        }
        public string ProgressStringPure
        {
            get
            {
                return string.Format("{0}/{1}", CurrentPage, TotalPages);
            }
        }
        public string CurrentChapterTitle
        {
            get
            {
                // For example, with page 3 of 10: an empty title gives "3/10". The title "Intro"
                // gives "Intro - 3/10" in HTML5 mode and plain "Intro" otherwise.
                return string.IsNullOrEmpty(currentChapterTitle) ? ProgressStringPure : (SettingsController.IsHtml5 ? currentChapterTitle + ProgressString : currentChapterTitle);
            }
            set
            {
                currentChapterTitle = value;
                NotifyOfPropertyChange(() => CurrentChapterTitle);
            }
        }


        #region Methods & Properties
        public override void PreviousPage()
        {
            // Calls a method on the x-meltadex element in the loaded page; the script updates
            // CurrentPage through the view.
            var action = "document.querySelector(\"x-meltadex\").prevpage();";
            HTMLBookView.InvokeScript(action);

        }
        /// <summary>
        /// The page script turns past a chapter's first or last page into the chapter before or
        /// after, so both page commands are enabled by the page within the chapter or by its position.
        /// </summary>
        public override bool CanPreviousPage
        {
            get
            {
                int page;
                return !IsDownloading && (CurrentSegmentIndex > 0 || int.TryParse(CurrentPage, out page) && page > 1);
            }
        }
        public override void NextPage()
        {
            var action = "document.querySelector(\"x-meltadex\").nextpage();";
            HTMLBookView.InvokeScript(action);

        }
        public override bool CanNextPage
        {
            get
            {
                // With 5 contents, indexes 0 to 3 can advance and index 4 only before its last page.
                int page, total;
                return !IsDownloading && (CurrentSegmentIndex < NumberOfContents - 1
                    || int.TryParse(CurrentPage, out page) && int.TryParse(TotalPages, out total) && page < total);
            }
        }
        public override void LastPage()
        {
            // Does nothing unless PreviousChapter set the flag. Clearing it means only the first
            // call after moving back jumps to the last page.
            if (isNexttoPrevchapter)
            {
                var action = "document.querySelector(\"x-meltadex\").lastpage();";
                HTMLBookView.InvokeScript(action);
                isNexttoPrevchapter = false;
            }
        }

        public override void PreviousChapter()
        {
            // Cleared first so that a move that is refused leaves no pending jump to the last
            // page.
            isNexttoPrevchapter = false;
            if (CanPreviousChapter)
            {
                isNexttoPrevchapter = true;
                // The index is changed on the calling thread before loading starts, and the
                // background task loads that index with isBottom true.
                CurrentSegmentIndex--;
                Task.Factory.StartNew(() => GotoIndex(CurrentSegmentIndex, true));
            }
        }
        public override bool CanPreviousChapter
        {
            get
            {
                return !IsDownloading && CurrentSegmentIndex > 0;
            }
        }

        public override void NextChapter()
        {
            if (CanNextChapter)
            {
                CurrentSegmentIndex++;
                // Loads the next chapter on a background task, from its start rather than its
                // bottom.
                Task.Factory.StartNew(() => GotoIndex(CurrentSegmentIndex, false));
            }
        }
        public override bool CanNextChapter
        {
            get
            {
                return !IsDownloading && CurrentSegmentIndex < NumberOfContents - 1;
            }
        }

        private void UpdateStateButton()
        {
            NotifyOfPropertyChange(() => CanPreviousPage);
            NotifyOfPropertyChange(() => CanNextPage);

        }

        /// <summary>
        /// IsDownloading is raised before anything else, so all four Can properties read false
        /// during the load. Outside HTML5 mode, isBottom adds a "#bottom" fragment. In HTML5 mode
        /// no fragment is added, and the isNexttoPrevchapter flag with LastPage covers that case.
        /// </summary>
        public void GotoIndex(int index, bool isBottom)
        {
            IsDownloading = true;
            UpdateStateButton();
            CurrentSegmentIndex = index;
            string path = HTMLBook.GetCurrentContentFilePath(Constants.CoerceIndex(index, NumberOfContents));
            if (!SettingsController.IsHtml5)
                CurrentUri = isBottom ? path + "#bottom" : path;
            else
                CurrentUri = path;

            // The table-of-contents lookup uses the path without the fragment.
            LightBookChapter(path);

            IsDownloading = false;
            UpdateStateButton();
        }

        public bool IsLoading
        {
            get
            {
                return isLoading;
            }
            set
            {
                isLoading = value;
                NotifyOfPropertyChange(() => IsLoading);
            }
        }

        /// <summary>
        /// Finds the content index from the chapter's Source. An index of -1 means the chapter is
        /// not one of the book's contents, and then only the loading flags change. The URI is
        /// TempFolder joined with Source, so any anchor in Source is kept.
        /// </summary>
        public override void GotoChapter(IBookChapter bookChapter)
        {
            IsDownloading = true;
            UpdateStateButton();
            var index = HTMLBook.GetContentIndex(bookChapter.Source);
            if (index > -1)
            {
                CurrentSegmentIndex = index;
                var path = HTMLBook.GetCurrentContentFilePath(Constants.CoerceIndex(index, NumberOfContents));
                CurrentUri = Path.Combine(Book.TempFolder, bookChapter.Source);
                CurrentChapterTitle = bookChapter.Title;
                EventAggregator.Publish(new ChapterMessage(Messages.SelectChapter, bookChapter), action => Task.Factory.StartNew(action));
            }
            IsDownloading = false;
            UpdateStateButton();
        }

        public void GotoPosition()
        {
            // A saved path is used directly as the URI, and its index is looked up. An empty
            // result falls back to loading HTMLBook.CurrentPosition from the start.
            var path = HTMLBook.GetTextPosition();
            if (!string.IsNullOrEmpty(path))
            {
                CurrentSegmentIndex = HTMLBook.GetContentIndex(path);
                CurrentUri = path;
            }
            else
            {
                GotoIndex(HTMLBook.CurrentPosition, false);
            }
        }

        public void LightBookChapter(string url)
        {
            // If the URL has no table-of-contents entry, the title and selection stay as they
            // were.
            var bookChapter = HTMLBook.GetChapterFromTableOfContents(url);
            if (bookChapter != null)
            {
                CurrentChapterTitle = bookChapter.Title;
                EventAggregator.Publish(new ChapterMessage(Messages.SelectChapter, bookChapter), action => Task.Factory.StartNew(action));
            }
        }

        public void GotoUrl(string url)
        {
            // Accepts "file" or "file#anchor" and checks only the file part against the contents.
            // For example, "ch2.xhtml#sec1" checks "ch2.xhtml" and loads TempFolder joined with
            // "ch2.xhtml#sec1". URLs with more than one '#' are ignored.
            var arr = url.Split('#');
            if (arr.Count() == 1)
            {
                var r = HTMLBook.GetContentIndex(url);
                if (r > -1)
                {
                    CurrentUri = Path.Combine(Book.TempFolder, url);
                }
            }
            else if (arr.Count() == 2)
            {
                var r = HTMLBook.GetContentIndex(arr[0]);
                if (r > -1)
                {
                    CurrentUri = Path.Combine(Book.TempFolder, url);
                }
            }
        }

        /// <summary>
        /// Uses the same split as GotoUrl and returns the content index of the file part, or -1.
        /// </summary>
        private int FindIndex(string url)
        {
            var r = -1;
            var arr = url.Split('#');
            if (arr.Count() == 1)
            {
                r = HTMLBook.GetContentIndex(url);
            }
            else if (arr.Count() == 2)
            {
                r = HTMLBook.GetContentIndex(arr[0]);
            }
            return r;
        }

        public int PageIndex { get; set; }



        #endregion

        public void ShowOptions()
        {

            // Each call creates a new options popup bound to this book.
            Html5OptionsViewModel ht5Options = new Html5OptionsViewModel(this);

            IoC.Get<IWindowManager>().ShowPopup(ht5Options);

        }

        public void ShowKeyboardShortcuts()
        {
            // Picks the shortcuts popup that matches the current reading mode.
            if (SettingsController.IsHtml5)
            {
                Html5KeyboardShortcutsViewModel html5Shortcuts = new Html5KeyboardShortcutsViewModel(this);

                IoC.Get<IWindowManager>().ShowPopup(html5Shortcuts);
            }
            else
            {
                KeyboardShortcutsViewModel shortcuts = new KeyboardShortcutsViewModel(this);

                IoC.Get<IWindowManager>().ShowPopup(shortcuts);
            }

        }

        public void ResetFont()
        {
            // Font size is changed by the view itself; this does nothing when the view is not an
            // HtmlBookView.
            var viewBook = GetView() as HtmlBookView;
            viewBook?.ResetFont();
        }

        public void IncreaseFont()
        {
            var viewBook = GetView() as HtmlBookView;
            viewBook?.IncreaseFont();
        }

        public void DecreaseFont()
        {
            var viewBook = GetView() as HtmlBookView;
            viewBook?.DecreaseFont();
        }

        internal void OneColumn()
        {
            // Each layout or font option reloads the current chapter from its start, then calls
            // Refresh, which reloads again while keeping the page.
            GotoIndex(CurrentSegmentIndex, false);
            Refresh();
        }

        internal void TwoColumn()
        {
            GotoIndex(CurrentSegmentIndex, false);
            Refresh();
        }

        internal void SetLineHeight()
        {
            GotoIndex(CurrentSegmentIndex, false);
            Refresh();
        }

        internal void SetTextAlign()
        {
            GotoIndex(CurrentSegmentIndex, false);
            Refresh();
        }

        internal void ChangeFont(string font)
        {
            GotoIndex(CurrentSegmentIndex, false);
            Refresh();
        }



        public override void Refresh()
        {
            // CurrentPage is copied into SettingsController with IsSetCurrentPage raised before
            // the reload, so the reloaded page can return to the same page. The flag is cleared
            // only after the view has refreshed.
            SettingsController.IsSetCurrentPage = true;
            SettingsController.CurrentPage = CurrentPage;
            GotoIndex(CurrentSegmentIndex, false);
            HTMLBookView.Refresh();
            SettingsController.IsSetCurrentPage = false;
        }



        public void ShowHtmlImage(string img)
        {
            var view = GetView() as HtmlBookView;
            ZoomPanelViewModel zoomPanelViewModel = new ZoomPanelViewModel();
            zoomPanelViewModel.MainView = view;
            // The zoom popup is sized to the current web control.
            zoomPanelViewModel.Width = view.WebControlWidth;
            zoomPanelViewModel.Height = view.WebControlHeight;

            // A data URI containing ";base64" is shown as it is. Otherwise the relative path is
            // resolved under TempFolder. For example, "../images/a.png" loses its leading dots and
            // slashes, becomes "images\a.png" on Windows, and is then joined to TempFolder.
            if (img.Contains(";base64"))
            {
                zoomPanelViewModel.HtmlImagePath = img;
            }
            else
            {
                img = img.TrimStart('.').TrimStart('/').TrimStart(Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
                zoomPanelViewModel.HtmlImagePath = Path.Combine(Book.TempFolder, img);
            }

            if (!string.IsNullOrEmpty(zoomPanelViewModel.HtmlImagePath))
                IoC.Get<IWindowManager>().ShowPopup(zoomPanelViewModel);

        }

        public void GotViewVocus()
        {
            // Called from the options popup's Close to return keyboard focus to the book view.
            HTMLBookView.Focus();
        }
    }
}
