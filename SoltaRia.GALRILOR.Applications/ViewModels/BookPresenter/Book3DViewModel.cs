using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter
{
    /// <summary>
    /// The 3D models of the 3D view.
    /// </summary>
    public enum Book3DModelKind
    {
        HardBook,
        SoftBook,
        Magazine,
        CdCase
    }

    /// <summary>
    /// The selected book as a 3D model: which model shows it, at the book's size.
    /// </summary>
    [Export]
    public class Book3DViewModel : ViewModel<IBook3DView>
    {
        /// <summary>
        /// Book sizes are kept in hundredths of an inch; a model unit is three inches.
        /// </summary>
        private const double Unit = 300;

        private readonly ShellService shellService;
        private Book book;
        private object model;

        [Import(AllowDefault = true)]
        private ExportFactory<IFullScreen3DView> fullScreenViewFactory;

        [ImportingConstructor]
        public Book3DViewModel(IBook3DView view, SelectionService selectionService, ShellService shellService) : base(view)
        {
            this.shellService = shellService;
            ResetCameraCommand = new DelegateCommand(ViewCore.ResetCamera);
            SnapShotCommand = new DelegateCommand(ViewCore.CreateSnapShotMethod);
            FullScreenCommand = new DelegateCommand(ShowFullScreen, () => fullScreenViewFactory != null);
            selectionService.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(SelectionService.SelectedBook))
                {
                    Show(selectionService.SelectedBook);
                }
            };
            Show(selectionService.SelectedBook);
        }

        public Book Book
        {
            get { return book; }
            private set { SetProperty(ref book, value); }
        }

        public Book3DModelKind ModelKind { get; private set; }

        public double ModelWidth { get; private set; }

        public double ModelHeight { get; private set; }

        public double ModelDepth { get; private set; }

        /// <summary>
        /// The model the view built, which the full-screen view shows too.
        /// </summary>
        public object Model
        {
            get { return model; }
            set { SetProperty(ref model, value); }
        }

        public ICommand ResetCameraCommand { get; }

        public ICommand SnapShotCommand { get; }

        public ICommand FullScreenCommand { get; }

        /// <summary>
        /// The size of a book's model: its width, height and length, or those of a CD case for an
        /// album. A size the book lacks is that of a common book; a missing length follows the
        /// pages (four hundred to the inch).
        /// </summary>
        public static (double Width, double Height, double Depth) ModelSize(Book book, bool isAlbum)
        {
            if (isAlbum)
            {
                return (559 / Unit, 492 / Unit, 39 / Unit);
            }
            return (Size(book.Width, 600), Size(book.Height, 900), Size(book.Lenght, book.Pages > 0 ? book.Pages / 4.0 : 100));
        }

        /// <summary>
        /// The model of a book follows its format: magazine, CD or audio, paperback or softcover,
        /// else a hardcover.
        /// </summary>
        public static Book3DModelKind KindOf(Book book)
        {
            string format = book.Format ?? string.Empty;
            Func<string, bool> has = word => format.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
            return has("magazine") ? Book3DModelKind.Magazine : has("cd") || has("audio") ? Book3DModelKind.CdCase
                : has("paper") || has("soft") ? Book3DModelKind.SoftBook : Book3DModelKind.HardBook;
        }

        private static double Size(double? size, double missing)
        {
            return (size > 0 ? size.Value : missing) / Unit;
        }

        private void Show(Book selected)
        {
            if (selected != null)
            {
                ModelKind = KindOf(selected);
                (ModelWidth, ModelHeight, ModelDepth) = ModelSize(selected, ModelKind == Book3DModelKind.CdCase);
            }
            Book = selected;
            ViewCore.LoadModel();
        }

        private void ShowFullScreen()
        {
            using (var export = fullScreenViewFactory.CreateExport())
            {
                export.Value.DataContext = this;
                export.Value.ShowDialog(shellService.ShellView);
            }
        }
    }
}
