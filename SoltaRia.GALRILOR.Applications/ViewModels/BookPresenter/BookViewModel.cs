/*
 * Keeps the details pane in step with the selection service. Any property change of the service,
 * and any change of its selected-books collection, runs Update, which picks one book to show or a
 * page view to show instead. When the shown book changes, its similar books are gathered through
 * the entity context. The page views get this view model as their data context when it is built,
 * and any change of the entity service is passed on as a change of LibraryPath.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using IBookView = SoltaRia.GALRILOR.Applications.Views.BookPresenter.IBookView;
using IDescriptionView = SoltaRia.GALRILOR.Applications.Views.BookPresenter.IDescriptionView;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter
{
    /// <summary>
    /// The details pane: the selected book with its pages (description, details, contents,
    /// similar books, 3D model); the start page while no book is selected, and the list of the
    /// selected books while there are several.
    /// </summary>
    [Export]
    public class BookViewModel : ViewModel<IBookView>
    {
        private readonly SelectionService selectionService;
        private readonly IEntityService entityService;
        private Book book;
        private IEnumerable<Book> similarBooks = Enumerable.Empty<Book>();
        private object pageView;

        [ImportingConstructor]
        public BookViewModel(IBookView view, SelectionService selectionService, IEntityService entityService, IDescriptionView descriptionView,
            IDetailsView detailsView, ITOCView tocView, ISimilarView similarView, IStartView startView, ISelectedBooksView selectedBooksView,
            Book3DViewModel book3DViewModel) : base(view)
        {
            this.selectionService = selectionService;
            this.entityService = entityService;
            // The six page views bind to this view model; the 3D page keeps its own view model,
            // and only its view is handed on.
            foreach (IView page in new IView[] { descriptionView, detailsView, tocView, similarView, startView, selectedBooksView })
            {
                page.DataContext = this;
            }
            DescriptionView = descriptionView;
            DetailsView = detailsView;
            TOCView = tocView;
            SimilarView = similarView;
            StartView = startView;
            SelectedBooksView = selectedBooksView;
            Book3DView = book3DViewModel.View;
            // This runs for any property of the service, not only SelectedBook. Update replaces
            // Book and SimilarBooks only when the chosen book differs, so repeated runs leave them
            // as they are.
            selectionService.PropertyChanged += (sender, e) => Update();
            selectionService.SelectedBooks.CollectionChanged += (sender, e) => Update();
            // LibraryPath has no field of its own, so any change of the entity service is
            // announced as a change of the path.
            entityService.PropertyChanged += (sender, e) => RaisePropertyChanged(nameof(LibraryPath));
            Update();
        }

        public object DescriptionView { get; }

        public object DetailsView { get; }

        public object TOCView { get; }

        public object SimilarView { get; }

        public object StartView { get; }

        public object SelectedBooksView { get; }

        public object Book3DView { get; }

        /// <summary>
        /// The book the pane shows; null while none or several are selected.
        /// </summary>
        public Book Book
        {
            get { return book; }
            private set { SetProperty(ref book, value); }
        }

        /// <summary>
        /// The other books of the book's authors and of its series.
        /// </summary>
        public IEnumerable<Book> SimilarBooks
        {
            get { return similarBooks; }
            private set { SetProperty(ref similarBooks, value); }
        }

        /// <summary>
        /// The start page or the list of the selected books in place of the book; null while
        /// one book is shown.
        /// </summary>
        public object PageView
        {
            get { return pageView; }
            private set { SetProperty(ref pageView, value); }
        }

        public ObservableCollection<Book> Books => selectionService.Books;

        public ObservableCollection<Book> SelectedBooks => selectionService.SelectedBooks;

        public string LibraryPath => entityService.LibraryPath;

        private void Update()
        {
            // With several books selected, no single book is shown. Otherwise the service's
            // SelectedBook wins, and the first selected book stands in when it is null: one
            // selected book with SelectedBook null gives that book.
            Book selected = SelectedBooks.Count > 1 ? null : selectionService.SelectedBook ?? SelectedBooks.FirstOrDefault();
            // More than one selected shows the selected-books list, no book shows the start page,
            // and a single book sets PageView to null.
            PageView = SelectedBooks.Count > 1 ? SelectedBooksView : selected == null ? StartView : null;
            // The check keeps FindSimilar and its loads from running again while the same book
            // stays shown.
            if (selected != Book)
            {
                Book = selected;
                SimilarBooks = FindSimilar(selected);
            }
        }

        private IEnumerable<Book> FindSimilar(Book selected)
        {
            var similar = new List<Book>();
            if (selected == null)
            {
                return similar;
            }
            foreach (Author author in selected.Authors)
            {
                // Fills the author's Books collection from the store through the context before it
                // is read.
                entityService.Entities.Entry(author).Collection(a => a.Books).Load();
                similar.AddRange(author.Books);
            }
            if (selected.Series != null)
            {
                entityService.Entities.Entry(selected.Series).Collection(s => s.Books).Load();
                similar.AddRange(selected.Series.Books);
            }
            // Authors and the series can name the same book, and the selected book is among them;
            // Distinct and Where drop both. The result is ordered by title in the current culture.
            return similar.Distinct().Where(b => b != selected).OrderBy(b => b.Title, StringComparer.CurrentCulture).ToList();
        }
    }
}
