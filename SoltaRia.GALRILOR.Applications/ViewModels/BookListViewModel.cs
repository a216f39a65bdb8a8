using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The book list: the books of the selection service, shown by the presenter the view mode
    /// names (table, list, thumbnails or wall). The presenters share this view model.
    /// </summary>
    [Export]
    public class BookListViewModel : ViewModel<IBookListView>
    {
        private readonly SelectionService selectionService;
        private readonly ShellService shellService;
        private readonly IUserSettingsService settings;
        private readonly Lazy<IDataGridPresenter> dataGrid;
        private readonly Lazy<IListViewPresenter> listView;
        private readonly Lazy<IWrapViewPresenter> wrap;
        private readonly Lazy<IWallPresenter> wall;
        private ViewMode viewMode;
        private IBooksPresenter activePresenter;
        private double listZoom = 1;
        private double thumbZoom = 1;

        [ImportingConstructor]
        public BookListViewModel(IBookListView view, SelectionService selectionService, ShellService shellService, IUserSettingsService settings,
            Lazy<IDataGridPresenter> dataGrid, Lazy<IListViewPresenter> listView, Lazy<IWrapViewPresenter> wrap, Lazy<IWallPresenter> wall)
            : base(view)
        {
            this.selectionService = selectionService;
            this.shellService = shellService;
            this.settings = settings;
            this.dataGrid = dataGrid;
            this.listView = listView;
            this.wrap = wrap;
            this.wall = wall;
            ViewModeCommand = new DelegateCommand(p => ViewMode = (ViewMode)p);
            RefreshCommand = new DelegateCommand(Refresh);
            ResetFilterCommand = new DelegateCommand(ResetFilter);
            SelectAllCommand = new DelegateCommand(SelectAll);
            OpenCommand = new DelegateCommand(p => RunCommand("EditBook", p), p => p is Book);
            NewCommand = new DelegateCommand(() => RunCommand("NewBook", null));
            ColumnsCommand = new DelegateCommand(() => dataGrid.Value.OpenColumnsView());
            selectionService.PropertyChanged += SelectionServicePropertyChanged;
            ShowPresenter(settings.SelectedViewMode);
        }

        public ObservableCollection<Book> Books => selectionService.Books;

        public ObservableCollection<Book> SelectedBooks => selectionService.SelectedBooks;

        public Book SelectedBook
        {
            get { return selectionService.SelectedBook; }
            set { selectionService.SelectedBook = value; }
        }

        /// <summary>
        /// The commands of the menus by name, for the book context menu.
        /// </summary>
        public IDictionary<string, ICommand> Commands => shellService.Commands;

        /// <summary>
        /// The commands of the whole program (IApplicationCommands).
        /// </summary>
        public object ApplicationCommands => shellService;

        /// <summary>
        /// How the books are shown; the choice is kept in the settings.
        /// </summary>
        public ViewMode ViewMode
        {
            get { return viewMode; }
            set
            {
                settings.SelectedViewMode = value;
                settings.Save();
                ShowPresenter(value);
            }
        }

        /// <summary>
        /// The presenter of the view mode, the view the book list shows.
        /// </summary>
        public IBooksPresenter ActivePresenter
        {
            get { return activePresenter; }
            private set { SetProperty(ref activePresenter, value); }
        }

        /// <summary>
        /// The zoom of the table and the list, 1 for the actual size.
        /// </summary>
        public double ListZoom
        {
            get { return listZoom; }
            set
            {
                if (SetProperty(ref listZoom, value))
                {
                    RaisePropertyChanged(nameof(Zoom));
                }
            }
        }

        /// <summary>
        /// The zoom of the thumbnails, 1 for the actual size.
        /// </summary>
        public double ThumbZoom
        {
            get { return thumbZoom; }
            set
            {
                if (SetProperty(ref thumbZoom, value))
                {
                    RaisePropertyChanged(nameof(Zoom));
                }
            }
        }

        /// <summary>
        /// The zoom of the active presenter; the wall zooms itself.
        /// </summary>
        public double Zoom => viewMode == ViewMode.Wrap ? thumbZoom : viewMode == ViewMode.Wall ? 1 : listZoom;

        public ICommand ViewModeCommand { get; }

        public ICommand RefreshCommand { get; }

        public ICommand ResetFilterCommand { get; }

        public ICommand SelectAllCommand { get; }

        /// <summary>
        /// Opens the book given as parameter in the book editor.
        /// </summary>
        public ICommand OpenCommand { get; }

        public ICommand NewCommand { get; }

        /// <summary>
        /// Shows or hides the table's column list.
        /// </summary>
        public ICommand ColumnsCommand { get; }

        /// <summary>
        /// Reads the books of the library again.
        /// </summary>
        public void Refresh()
        {
            selectionService.Reload();
        }

        /// <summary>
        /// Shows all books of the library again.
        /// </summary>
        public void ResetFilter()
        {
            selectionService.Filter = null;
        }

        public void SelectAll()
        {
            foreach (Book book in Books)
            {
                book.IsSelected = true;
            }
            activePresenter.SelectAll();
        }

        /// <summary>
        /// Makes the book the only one selected.
        /// </summary>
        public void SelectOnly(Book book)
        {
            foreach (Book selected in SelectedBooks.ToList())
            {
                selected.IsSelected = false;
            }
            book.IsSelected = true;
            SelectedBook = book;
        }

        private void ShowPresenter(ViewMode mode)
        {
            viewMode = mode;
            IBooksPresenter presenter = mode == ViewMode.Table ? dataGrid.Value : mode == ViewMode.List ? listView.Value
                : mode == ViewMode.Wall ? wall.Value : (IBooksPresenter)wrap.Value;
            presenter.DataContext = this;
            ActivePresenter = presenter;
            RaisePropertyChanged(nameof(ViewMode));
            RaisePropertyChanged(nameof(Zoom));
            if (mode == ViewMode.Wall)
            {
                wall.Value.InitWallPresenter();
                wall.Value.Refresh();
            }
            if (SelectedBook != null)
            {
                presenter.SelectBook(SelectedBook);
            }
            presenter.FocusFirstControl();
        }

        private void RunCommand(string name, object parameter)
        {
            ICommand command;
            if (Commands.TryGetValue(name, out command) && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        private void SelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectionService.SelectedBook))
            {
                RaisePropertyChanged(nameof(SelectedBook));
            }
            else if (e.PropertyName == nameof(SelectionService.Books) && viewMode == ViewMode.Wall)
            {
                wall.Value.Refresh();
            }
        }
    }
}
