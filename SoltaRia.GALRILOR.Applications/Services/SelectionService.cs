using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data.Entity;
using System.Linq;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The books of the book list: the open library's books that pass the filter, and the ones
    /// selected among them. Opening another library reloads them.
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
        /// Reads the books of the library again, and clears the selection.
        /// </summary>
        public void Reload()
        {
            SelectedBook = null;
            SelectedBooks.Clear();
            Books.Clear();
            var books = ReadBooks();
            foreach (Book book in filter == null ? books : books.Where(filter))
            {
                Books.Add(book);
            }
        }

        /// <summary>
        /// All the books of the open library (none when no library is open), loaded with what
        /// the book list shows of them.
        /// </summary>
        public IEnumerable<Book> ReadBooks()
        {
            if (entityService.Entities == null)
            {
                return Enumerable.Empty<Book>();
            }
            return entityService.Entities.Books.Include(b => b.Authors).Include(b => b.Genres).Include(b => b.Tags)
                .Include(b => b.BookFiles).Include(b => b.Publisher).Include(b => b.Series).AsEnumerable();
        }
    }
}
