using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Entity;
using System.Linq;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The books of the book list: the open library's books that pass the filter, by title, and
    /// the ones selected among them (the books whose IsSelected is set). Opening another library
    /// reloads them.
    /// </summary>
    [Export]
    public class SelectionService : Model
    {
        private readonly IEntityService entityService;
        private Func<Book, bool> filter;
        private Book selectedBook;

        [ImportingConstructor]
        public SelectionService(IEntityService entityService)
        {
            this.entityService = entityService;
            entityService.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(IEntityService.Entities))
                {
                    Reload();
                }
            };
            Reload();
        }

        public ObservableCollection<Book> Books { get; } = new ObservableCollection<Book>();

        public ObservableCollection<Book> SelectedBooks { get; } = new ObservableCollection<Book>();

        public Book SelectedBook
        {
            get { return selectedBook; }
            set { SetProperty(ref selectedBook, value); }
        }

        /// <summary>
        /// The books the list shows; null shows all books.
        /// </summary>
        public Func<Book, bool> Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                Reload();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Reads the books of the library again, and clears the selection. PropertyChanged tells
        /// Books when they are read.
        /// </summary>
        public void Reload()
        {
            foreach (Book book in SelectedBooks.ToList())
            {
                book.IsSelected = false;
            }
            SelectedBook = null;
            SelectedBooks.Clear();
            Books.Clear();
            if (entityService.Entities != null)
            {
                var books = entityService.Entities.Books.Include(b => b.Authors).Include(b => b.Genres).Include(b => b.Tags)
                    .Include(b => b.BookFiles).Include(b => b.Publisher).Include(b => b.Series).AsEnumerable();
                foreach (Book book in (filter == null ? books : books.Where(filter)).OrderBy(b => b.Title, StringComparer.CurrentCulture))
                {
                    book.PropertyChanged -= BookPropertyChanged;
                    book.PropertyChanged += BookPropertyChanged;
                    Books.Add(book);
                }
            }
            RaisePropertyChanged(nameof(Books));
        }

        private void BookPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var book = (Book)sender;
            if (e.PropertyName != nameof(Book.IsSelected) || book.IsSelected == SelectedBooks.Contains(book))
            {
                return;
            }
            if (book.IsSelected)
            {
                SelectedBooks.Add(book);
            }
            else
            {
                SelectedBooks.Remove(book);
            }
        }
    }
}
