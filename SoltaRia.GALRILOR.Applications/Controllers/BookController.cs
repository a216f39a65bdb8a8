using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// Opens the book editor for a book of the library or a new book, the batch edit of the
    /// selected books and the resizing of their thumbnails.
    /// </summary>
    [Export(typeof(IModuleController)), Export]
    public class BookController : IModuleController
    {
        [Import]
        private ShellService shellService;

        [Import]
        private SelectionService selectionService;

        [Import(AllowDefault = true)]
        private Lazy<ShellViewModel> shellViewModel;

        [Import]
        private ExportFactory<BookViewModel> bookViewModels;

        [Import(AllowDefault = true)]
        private ExportFactory<EditBooksParametersViewModel> editBooksViewModels;

        [Import(AllowDefault = true)]
        private ExportFactory<ResizeThumbViewModel> resizeThumbViewModels;

        private object Owner => shellViewModel?.Value.View;

        public void Initialize()
        {
        }

        public void Run()
        {
            shellService.Commands["EditBook"] = new DelegateCommand(p => EditBook(p as Book ?? selectionService.SelectedBook));
            shellService.Commands["NewBook"] = new DelegateCommand(() => NewBook());
            shellService.Commands["EditBooks"] = new DelegateCommand(EditSelectedBooks);
            shellService.Commands["ResizeThumbs"] = new DelegateCommand(ResizeThumbs);
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Shows the editor for the book; true when it was saved.
        /// </summary>
        public bool EditBook(Book book)
        {
            return book != null && bookViewModels.CreateExport().Value.Edit(book, Owner);
        }

        /// <summary>
        /// Shows the editor for a new book; the book saved joins the book list, selected.
        /// </summary>
        public Book NewBook()
        {
            var book = new Book();
            if (!EditBook(book))
            {
                return null;
            }
            if (selectionService.Filter?.Invoke(book) != false)
            {
                selectionService.Books.Add(book);
            }
            selectionService.SelectedBook = book;
            return book;
        }

        public void EditSelectedBooks()
        {
            EditBooksParametersViewModel viewModel = editBooksViewModels?.CreateExport().Value;
            if (viewModel != null)
            {
                viewModel.Books = SelectedBooks();
                viewModel.ShowDialog(Owner);
            }
        }

        public void ResizeThumbs()
        {
            ResizeThumbViewModel viewModel = resizeThumbViewModels?.CreateExport().Value;
            if (viewModel != null)
            {
                viewModel.Books = SelectedBooks();
                viewModel.ShowDialog(Owner);
            }
        }

        /// <summary>
        /// The books selected in the book list, or the current one.
        /// </summary>
        private IList<Book> SelectedBooks()
        {
            return selectionService.SelectedBooks.Count > 0 ? selectionService.SelectedBooks.ToList()
                : new[] { selectionService.SelectedBook }.Where(b => b != null).ToList();
        }
    }
}
