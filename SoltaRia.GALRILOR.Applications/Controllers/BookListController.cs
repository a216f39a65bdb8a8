/*
 * Places the book list and the details of the selected book in the main window's dock, and lets
 * the main menu reach the list's commands by name. Run is the only step with any work. It creates
 * both view models through their Lazy wrappers and puts their views into the anchorables
 * "BookList" and "BookDetails".
 */
using System;
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter;
using SoltaRia.GALRILOR.Applications.Views;
using BookViewModel = SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter.BookViewModel;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// Puts the book list and the selected book's details into the main window, and gives the
    /// main menu its view modes, Refresh and Reset filter.
    /// </summary>
    [Export(typeof(IModuleController)), Export]
    internal class BookListController : IModuleController
    {
        private readonly ShellService shellService;
        private readonly IDockManagerView dockManagerView;
        private readonly Lazy<BookListViewModel> bookListViewModel;
        private readonly Lazy<BookViewModel> bookViewModel;

        [ImportingConstructor]
        public BookListController(ShellService shellService, IDockManagerView dockManagerView, Lazy<BookListViewModel> bookListViewModel,
            Lazy<BookViewModel> bookViewModel)
        {
            this.shellService = shellService;
            this.dockManagerView = dockManagerView;
            this.bookListViewModel = bookListViewModel;
            this.bookViewModel = bookViewModel;
        }

        public void Initialize()
        {
        }

        public void Run()
        {
            // Reading Value here creates the list view model, so it does not exist before Run.
            BookListViewModel bookList = bookListViewModel.Value;
            // The main menu finds its commands in shellService.Commands by these keys, so the keys
            // must match the names the menu uses.
            shellService.Commands["ViewMode"] = bookList.ViewModeCommand;
            shellService.Commands["Refresh"] = bookList.RefreshCommand;
            shellService.Commands["ResetFilter"] = bookList.ResetFilterCommand;
            // The dock must already contain these anchorable ids when Run is called.
            dockManagerView.FindLayoutAnchorable("BookList").Content = bookList.View;
            dockManagerView.FindLayoutAnchorable("BookDetails").Content = bookViewModel.Value.View;
        }

        public void Shutdown()
        {
        }
    }
}
