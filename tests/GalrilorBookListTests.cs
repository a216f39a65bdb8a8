/*
 * Drives the book list, the details pane and the 3D model through a real library database in
 * GalrilorTestHost, with the test views below composed into the container in place of the WPF
 * ones. Each test seeds books, composes the views, runs BookListController, then acts through
 * view-model properties, the SelectionService and the shell's named commands. The assertions read
 * what the view models expose and what the views recorded. The presenter views kept in fields let
 * a test tell which presenter is active and in what order the view models called it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using IDescriptionView = SoltaRia.GALRILOR.Applications.Views.BookPresenter.IDescriptionView;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Domain.Data;
using Xceed.Wpf.AvalonDock.Layout;
using Xunit;
using BookView = SoltaRia.GALRILOR.Applications.Views.BookPresenter.IBookView;
using BookViewModel = SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter.BookViewModel;

namespace Enterprise.Tests
{
    /// <summary>
    /// A view of the book list or of the details pane in place of the WPF one: it keeps its
    /// DataContext and the calls the view models make.
    /// </summary>
    internal class TestBookView : IBookListView, IDataGridPresenter, IListViewPresenter, IWrapViewPresenter, IWallPresenter, IStartView,
        ISelectedBooksView, BookView, IDescriptionView, IDetailsView, ITOCView, ISimilarView, IBook3DView
    {
        /// <summary>
        /// Tests read this to learn which view model a presenter or page was bound to.
        /// </summary>
        public object DataContext { get; set; }

        /// <summary>
        /// Every interface method appends its own name here, so a test can assert the exact order
        /// of calls. The list is never cleared during a test.
        /// </summary>
        public List<string> Calls { get; } = new List<string>();

        /// <summary>
        /// None of these methods does anything beyond recording its name; none touches DataContext.
        /// </summary>
        public void FocusFirstControl() => Calls.Add(nameof(FocusFirstControl));

        public void SelectBook(object selecteditem) => Calls.Add(nameof(SelectBook));

        public void SelectAll() => Calls.Add(nameof(SelectAll));

        public void UpdateSort() => Calls.Add(nameof(UpdateSort));

        public void OpenColumnsView() => Calls.Add(nameof(OpenColumnsView));

        public void RefreshItems() => Calls.Add(nameof(RefreshItems));

        public void SetViewportSize() => Calls.Add(nameof(SetViewportSize));

        public void InitWallPresenter() => Calls.Add(nameof(InitWallPresenter));

        public void Refresh() => Calls.Add(nameof(Refresh));

        public void SetupCamera() => Calls.Add(nameof(SetupCamera));

        public void ResetCamera() => Calls.Add(nameof(ResetCamera));

        public void LoadModel() => Calls.Add(nameof(LoadModel));

        public void SaveState() => Calls.Add(nameof(SaveState));

        public void CreateSnapShotMethod() => Calls.Add(nameof(CreateSnapShotMethod));
    }

    /// <summary>
    /// The docking layout in place of the WPF one: an anchorable for each ContentId asked for.
    /// </summary>
    internal class TestDockManagerView : IDockManagerView
    {
        public object DataContext { get; set; }

        /// <summary>
        /// Keyed by ContentId. After the controller has run, tests read the "BookList" and
        /// "BookDetails" entries to see which view each pane holds.
        /// </summary>
        public Dictionary<string, LayoutAnchorable> Anchorables { get; } = new Dictionary<string, LayoutAnchorable>();

        /// <summary>
        /// Creates the anchorable on the first request for an id and returns that same instance
        /// afterwards. Content the controller puts into it therefore stays visible to the
        /// assertions.
        /// </summary>
        public LayoutAnchorable FindLayoutAnchorable(string contentId)
        {
            if (!Anchorables.ContainsKey(contentId))
            {
                Anchorables[contentId] = new LayoutAnchorable { ContentId = contentId };
            }
            return Anchorables[contentId];
        }

        /// <summary>
        /// Hidden anchorables are never found here, whatever the id.
        /// </summary>
        public LayoutAnchorable FindLayoutAnchorableHidden(string contentId) => null;

        public void SaveLayout()
        {
        }

        public void LoadLayout()
        {
        }

        public void SetTitle3DBook(string title)
        {
        }
    }

    [Trait("Category", "Sqlite")]
    public class GalrilorBookListTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so these views and their Calls
        /// lists start empty in each one.
        /// </summary>
        private readonly TestBookView grid = new TestBookView();
        private readonly TestBookView list = new TestBookView();
        private readonly TestBookView wall = new TestBookView();
        private readonly TestBookView startView = new TestBookView();
        private readonly TestBookView selectedBooksView = new TestBookView();
        private readonly TestBookView view3D = new TestBookView();
        private readonly TestDockManagerView dock = new TestDockManagerView();

        /// <summary>
        /// The program on a new library holding the books, with test views in place of the WPF
        /// ones; the book list's controller has run.
        /// </summary>
        private GalrilorTestHost Start(ViewMode viewMode, params Book[] books)
        {
            // Order matters here. The view mode and the saved books must be in place before Run,
            // so the first load and the first presenter reflect them.
            var host = new GalrilorTestHost();
            host.Settings.SelectedViewMode = viewMode;
            host.Entities.Books.AddRange(books);
            host.Entities.SaveChanges();
            // The views are composed before the controller is first requested, so its imports find
            // them.
            AddViews(host);
            host.Get<BookListController>().Run();
            return host;
        }

        private void AddViews(GalrilorTestHost host)
        {
            var container = host.Container;
            container.ComposeExportedValue<IDockManagerView>(dock);
            // The views the tests never inspect get fresh instances that are not kept in fields.
            container.ComposeExportedValue<IBookListView>(new TestBookView());
            container.ComposeExportedValue<IDataGridPresenter>(grid);
            container.ComposeExportedValue<IListViewPresenter>(list);
            container.ComposeExportedValue<IWrapViewPresenter>(new TestBookView());
            container.ComposeExportedValue<IWallPresenter>(wall);
            container.ComposeExportedValue<IStartView>(startView);
            container.ComposeExportedValue<ISelectedBooksView>(selectedBooksView);
            container.ComposeExportedValue<BookView>(new TestBookView());
            container.ComposeExportedValue<IDescriptionView>(new TestBookView());
            container.ComposeExportedValue<IDetailsView>(new TestBookView());
            container.ComposeExportedValue<ITOCView>(new TestBookView());
            container.ComposeExportedValue<ISimilarView>(new TestBookView());
            container.ComposeExportedValue<IBook3DView>(view3D);
        }

        private static Book NewBook(string title, string author = null)
        {
            // Every book gets a BookFull. With an author name, it also gets one Author carrying
            // only a LastName, followed by a call to UpdateAuthors after the collection changed.
            var book = new Book { Title = title, BookFull = new BookFull() };
            if (author != null)
            {
                book.Authors.Add(new Author { LastName = author });
                book.UpdateAuthors();
            }
            return book;
        }

        /// <summary>
        /// Keeps the list's own order, so assertions on it also check the sort.
        /// </summary>
        private static string[] Titles(IEnumerable<Book> books) => books.Select(b => b.Title).ToArray();

        [Fact]
        public void TheListHoldsTheLibrarysBooksByTitleInTheDock()
        {
            // The books are inserted as Emma, Beloved, Candide, yet the list must show Beloved,
            // Candide, Emma. The order comes from the titles, not from insertion.
            using (var host = Start(ViewMode.Wrap, NewBook("Emma"), NewBook("Beloved"), NewBook("Candide")))
            {
                var bookList = host.Get<BookListViewModel>();

                Assert.Equal(new[] { "Beloved", "Candide", "Emma" }, Titles(bookList.Books));
                Assert.Same(bookList.View, dock.Anchorables["BookList"].Content);
                Assert.Same(host.Get<BookViewModel>().View, dock.Anchorables["BookDetails"].Content);
            }
        }

        [Fact]
        public void TheViewModeSwitchesThePresenterAndIsKeptInTheSettings()
        {
            // List mode at start makes the list presenter active before anything else happens.
            using (var host = Start(ViewMode.List, NewBook("Emma")))
            {
                var bookList = host.Get<BookListViewModel>();
                Assert.Same(list, bookList.ActivePresenter);
                bookList.SelectedBook = bookList.Books[0];

                // Switching to Table through the shell command must do several things: activate
                // the grid, bind it to the book list, store the mode in the settings, and ask the
                // grid to select the current book and then focus.
                host.Get<ShellService>().Commands["ViewMode"].Execute(ViewMode.Table);

                Assert.Same(grid, bookList.ActivePresenter);
                Assert.Same(bookList, grid.DataContext);
                Assert.Equal(ViewMode.Table, host.Settings.SelectedViewMode);
                Assert.Equal(new[] { "SelectBook", "FocusFirstControl" }, grid.Calls);

                // Setting the property directly also switches presenters. The wall gets
                // InitWallPresenter, Refresh, SelectBook and FocusFirstControl on the switch, then
                // one more Refresh from the command.
                bookList.ViewMode = ViewMode.Wall;
                host.Get<ShellService>().Commands["Refresh"].Execute(null);

                Assert.Equal(ViewMode.Wall, host.Settings.SelectedViewMode);
                Assert.Equal(new[] { "InitWallPresenter", "Refresh", "SelectBook", "FocusFirstControl", "Refresh" }, wall.Calls);
            }
        }

        [Fact]
        public void RefreshShowsABookAddedMeanwhile()
        {
            using (var host = Start(ViewMode.Wrap, NewBook("Emma")))
            {
                var bookList = host.Get<BookListViewModel>();
                // A second context opens the same database file and adds a book behind the host's
                // back. The list must not show it until the Refresh command reloads.
                using (var other = new BookLibraryEntities(LibraryFile.GetConnectionString(host.Settings.LastOpenedDB)))
                {
                    other.Books.Add(NewBook("Beloved"));
                    other.SaveChanges();
                }
                Assert.Equal(new[] { "Emma" }, Titles(bookList.Books));

                host.Get<ShellService>().Commands["Refresh"].Execute(null);

                Assert.Equal(new[] { "Beloved", "Emma" }, Titles(bookList.Books));
            }
        }

        [Fact]
        public void ResetFilterBringsBackAllBooks()
        {
            using (var host = Start(ViewMode.Wrap, NewBook("Emma"), NewBook("Beloved")))
            {
                var selection = host.Get<SelectionService>();
                // A filter set on the selection service narrows the list at once, without any
                // command.
                selection.Filter = b => b.Title == "Emma";
                Assert.Equal(new[] { "Emma" }, Titles(host.Get<BookListViewModel>().Books));

                host.Get<ShellService>().Commands["ResetFilter"].Execute(null);

                // ResetFilter clears the filter to null rather than replacing it.
                Assert.Null(selection.Filter);
                Assert.Equal(new[] { "Beloved", "Emma" }, Titles(host.Get<BookListViewModel>().Books));
            }
        }

        [Fact]
        public void SelectedBooksFollowTheBooksSelectionUntilTheListIsReloaded()
        {
            using (var host = Start(ViewMode.Table, NewBook("Emma"), NewBook("Beloved"), NewBook("Candide")))
            {
                var bookList = host.Get<BookListViewModel>();
                // Books is sorted (Beloved, Candide, Emma). Selecting Emma and then Beloved, then
                // deselecting Emma, leaves only Beloved.
                bookList.Books[2].IsSelected = true;
                bookList.Books[0].IsSelected = true;
                bookList.Books[2].IsSelected = false;
                Assert.Equal(new[] { "Beloved" }, Titles(bookList.SelectedBooks));

                // SelectAll must both mark all three books and forward SelectAll to the active
                // grid presenter.
                bookList.SelectAllCommand.Execute(null);

                Assert.Equal(3, bookList.SelectedBooks.Count);
                Assert.Contains("SelectAll", grid.Calls);

                // SelectOnly drops the other two selections and also makes the book the current
                // SelectedBook.
                bookList.SelectOnly(bookList.Books[1]);

                Assert.Same(bookList.Books[1], Assert.Single(bookList.SelectedBooks));
                Assert.Same(bookList.Books[1], bookList.SelectedBook);

                // Reloading the list empties SelectedBooks and leaves no book flagged IsSelected.
                bookList.RefreshCommand.Execute(null);

                Assert.Empty(bookList.SelectedBooks);
                Assert.DoesNotContain(bookList.Books, b => b.IsSelected);
            }
        }

        [Fact]
        public void OpeningABookRunsTheBookEditorsCommand()
        {
            using (var host = Start(ViewMode.Wrap, NewBook("Emma")))
            {
                var bookList = host.Get<BookListViewModel>();
                var opened = new List<object>();
                // With no book given the command cannot run.
                Assert.False(bookList.OpenCommand.CanExecute(null));

                // This first Execute runs before the test's EditBook command is registered, so
                // only the second call can reach opened.
                bookList.OpenCommand.Execute(bookList.Books[0]);
                host.Get<ShellService>().Commands["EditBook"] = new DelegateCommand(opened.Add);
                bookList.OpenCommand.Execute(bookList.Books[0]);

                // The command passes the book itself as the EditBook command's parameter, and
                // calls it exactly once.
                Assert.Same(bookList.Books[0], Assert.Single(opened));
            }
        }

        [Fact]
        public void TheDetailsFollowTheSelection()
        {
            var emma = NewBook("Emma", "Austen");
            var persuasion = NewBook("Persuasion");
            // Emma and Persuasion share one Author instance, while Candide has an author of its
            // own. Persuasion should therefore be the only book similar to Emma.
            persuasion.Authors.Add(emma.Authors.Single());
            using (var host = Start(ViewMode.Wrap, emma, persuasion, NewBook("Candide", "Voltaire")))
            {
                var details = host.Get<BookViewModel>();
                var selection = host.Get<SelectionService>();
                // Before anything is selected, the details pane shows the start page, bound to the
                // details view model.
                Assert.Same(startView, details.PageView);
                Assert.Same(details, startView.DataContext);

                // A single selected book clears PageView, so the pane shows that book.
                // SimilarBooks holds the books sharing its author, without the book itself.
                selection.SelectedBook = emma;

                Assert.Same(emma, details.Book);
                Assert.Null(details.PageView);
                Assert.Equal(new[] { "Persuasion" }, Titles(details.SimilarBooks));

                // With two books flagged, Book becomes null and the pane switches to the
                // selected-books page.
                emma.IsSelected = true;
                persuasion.IsSelected = true;

                Assert.Null(details.Book);
                Assert.Same(selectedBooksView, details.PageView);
            }
        }

        [Fact]
        public void TheModelFollowsTheBooksSizeAndFormat()
        {
            Book novel = NewBook("Emma"), magazine = NewBook("Wired"), album = NewBook("Emma, read aloud");
            // The novel's width, height and length come back divided by 300: 600→2, 900→3,
            // 150→0.5.
            novel.Width = album.Width = 600;
            novel.Height = album.Height = 900;
            novel.Lenght = 150;
            // The magazine has only a format and 100 pages. It must still come out 2 wide and 3
            // tall, with a depth of 25 on the same 300 scale.
            magazine.Format = "Magazine";
            magazine.Pages = 100;
            album.Format = "Audio CD";
            // Each new SelectedBook recomputes the model and ends with a LoadModel call to the 3D
            // view.
            using (var host = Start(ViewMode.Wrap, novel, magazine, album))
            {
                var model = host.Get<Book3DViewModel>();
                var selection = host.Get<SelectionService>();

                selection.SelectedBook = novel;
                Assert.Equal((Book3DModelKind.HardBook, 2, 3, 0.5), (model.ModelKind, model.ModelWidth, model.ModelHeight, model.ModelDepth));
                Assert.Equal("LoadModel", view3D.Calls.Last());

                selection.SelectedBook = magazine;
                Assert.Equal((Book3DModelKind.Magazine, 2, 3, 25 / 300.0), (model.ModelKind, model.ModelWidth, model.ModelHeight, model.ModelDepth));

                selection.SelectedBook = album;
                Assert.Equal(Book3DModelKind.CdCase, model.ModelKind);
                // The album has the novel's portrait size, yet its CD case must be wider than
                // tall. The case size therefore follows ModelSize with true, not the book's own
                // proportions.
                Assert.Equal(Book3DViewModel.ModelSize(album, true), (model.ModelWidth, model.ModelHeight, model.ModelDepth));
                Assert.True(model.ModelWidth > model.ModelHeight);
            }
        }
    }
}
