/*
 * Hosts a single book in a reader window. When the view loads it requires FilePath to name an
 * existing file, builds a book view model for it through ViewModelFactory, enables adding to the
 * library, and activates it with the file name as title. On deactivation the active book saves its
 * reading info.
 */
using MeltaDex.Reader.ViewModels;

using Caliburn.Micro;

using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Kindlian
{
    public class BookReaderViewModel : Conductor<IScreen>.Collection.OneActive
    {
        #region Constructors

        public BookReaderViewModel()
        {
        }

        #endregion //Constructors

        #region Overriden

        protected override void OnViewLoaded(object view)
        {
            // FilePath must be set before the view loads; a missing or null path makes loading
            // throw FileNotFoundException.
            if (!File.Exists(FilePath))
                throw new FileNotFoundException();

            var vm = ViewModelFactory.CreateBookViewModel(ViewModelFactory.CreateBook(FilePath));
            // The shell adds the book to the library on the reader's AddToLibrary message.
            if (vm is BaseBookViewModel book)
                book.IsCanAddToLibrary = true;
            if (vm is ImageBookViewModel imageBook && imageBook.ImagePanelViewModel != null)
                imageBook.ImagePanelViewModel.IsCanAddToLibrary = true;
            // Leaving the book closes its window.
            if (vm is IDeactivate deactivate)
                deactivate.Deactivated += (sender, e) => e.WasClosed ? TryCloseAsync() : Task.CompletedTask;
            this.Title = Path.GetFileName(FilePath);
            this.ActivateItem(vm);

            base.OnViewLoaded(view);
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            // Saving happens before base deactivation, while ActiveItem is still the book.
            if (ActiveItem is BaseBookViewModel baseBookViewModel)
                baseBookViewModel.SaveBookInfo();

            if (ActiveItem is ImageBookViewModel imageBookViewModel)
                imageBookViewModel.ImagePanelViewModel?.SaveBookInfo();

            await base.OnDeactivateAsync(close, cancellationToken);
        }

        #endregion //Overriden

        #region Properties

        string _title;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;

                NotifyOfPropertyChange(() => Title);
            }
        }
        /// <summary>
        /// Set by the opener before the window is shown, and read only in OnViewLoaded.
        /// </summary>
        public string FilePath { get; internal set; }

        #endregion //Properties
    }
}
