/*
 * A batch edit dialog in which every field has a check flag, and only checked fields are written
 * to each book in Books. The pickers for authors, genres, tags, publisher and series come from
 * ListsController. Apply first writes the plain fields and validates all books, reverting every
 * book on the first error. Only then does it replace the chosen collections and save, and
 * OkCommand closes the window only when Apply returns true.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// A field of the batch edit: its value, and whether it is set on the books.
    /// </summary>
    public class BookField
    {
        /// <summary>
        /// When false, Value is ignored and each book keeps its own value.
        /// </summary>
        public bool IsChecked { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// Sets the checked fields on all the selected books at once; authors, genres and tags replace
    /// the books' own.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class EditBooksParametersViewModel : ViewModel<IEditBooksParametersView>
    {
        private readonly ItemService itemService;
        private readonly IQuestionService questionService;
        private IList<Book> books = new List<Book>();
        private Publisher publisher;
        private Series series;

        [ImportingConstructor]
        public EditBooksParametersViewModel(IEditBooksParametersView view, IEntityService entityService, ItemService itemService, IQuestionService questionService,
            ListsController lists) : base(view)
        {
            this.itemService = itemService;
            this.questionService = questionService;
            Publishers = new ItemList<Publisher>(entityService);
            SeriesList = new ItemList<Series>(entityService);
            // Each picker gets the collection it edits and a function that opens the list picker
            // for that type.
            Authors = new ItemPicker<Author>(() => AuthorItems, () => lists.Pick<Author>(View));
            Genres = new ItemPicker<Genre>(() => GenreItems, () => lists.Pick<Genre>(View));
            Tags = new ItemPicker<Tag>(() => TagItems, () => lists.Pick<Tag>(View));
            // An empty pick keeps the current publisher instead of clearing it; series below work
            // the same way.
            SelectPublisherCommand = new DelegateCommand(() => Publisher = lists.Pick<Publisher>(View).FirstOrDefault() ?? Publisher);
            SelectSeriesCommand = new DelegateCommand(() => Series = lists.Pick<Series>(View).FirstOrDefault() ?? Series);
            OkCommand = new DelegateCommand(() =>
            {
                if (Apply())
                {
                    ViewCore.Close();
                }
            });
        }

        public IList<Book> Books
        {
            get { return books; }
            set
            {
                books = value;
                RaisePropertyChanged();
                // CheckedItems is built from Books, so its change is raised too.
                RaisePropertyChanged(nameof(CheckedItems));
            }
        }

        public string CheckedItems => string.Format(Properties.Resources.BooksSelected, Books.Count);

        public bool IsRating { get; set; }

        public int Rating { get; set; }

        public bool IsPublisher { get; set; }

        public Publisher Publisher
        {
            get { return publisher; }
            set
            {
                SetProperty(ref publisher, value);
                Publishers.Refresh();
            }
        }

        public bool IsSeries { get; set; }

        public Series Series
        {
            get { return series; }
            set
            {
                SetProperty(ref series, value);
                SeriesList.Refresh();
            }
        }

        public bool IsLanguage { get; set; }

        public string Language { get; set; }

        public bool IsFormat { get; set; }

        public string Format { get; set; }

        /// <summary>
        /// The fields Custom1 to Custom5.
        /// </summary>
        public BookField[] Customs { get; } = Enumerable.Range(0, 5).Select(i => new BookField()).ToArray();

        public bool IsAuthors { get; set; }

        public bool IsGenres { get; set; }

        public bool IsTags { get; set; }

        public ObservableCollection<Author> AuthorItems { get; } = new ObservableCollection<Author>();

        public ObservableCollection<Genre> GenreItems { get; } = new ObservableCollection<Genre>();

        public ObservableCollection<Tag> TagItems { get; } = new ObservableCollection<Tag>();

        public ItemPicker<Author> Authors { get; }

        public ItemPicker<Genre> Genres { get; }

        public ItemPicker<Tag> Tags { get; }

        public ItemList<Publisher> Publishers { get; }

        public ItemList<Series> SeriesList { get; }

        public ICommand SelectPublisherCommand { get; }

        public ICommand SelectSeriesCommand { get; }

        public ICommand OkCommand { get; }

        public void ShowDialog(object owner)
        {
            // Focus is set first because ShowDialog blocks until the window closes.
            ViewCore.FocusFirstControl();
            ViewCore.ShowDialog(owner);
        }

        /// <summary>
        /// Sets the checked fields on the books and saves them; when a book breaks a rule of the
        /// domain, tells its message and gives the books their saved values back.
        /// </summary>
        public bool Apply()
        {
            foreach (Book book in Books)
            {
                if (IsRating)
                {
                    // The rating is stored as a short.
                    book.Rating = (short)Rating;
                }
                if (IsPublisher)
                {
                    book.Publisher = Publisher;
                    // Both the navigation property and the key are set, so a null publisher clears
                    // both.
                    book.PublisherId = Publisher?.PublisherId;
                }
                if (IsSeries)
                {
                    book.Series = Series;
                    book.SeriesId = Series?.SeriesId;
                }
                if (IsLanguage)
                {
                    book.Language = Language;
                }
                if (IsFormat)
                {
                    book.Format = Format;
                }
                // Customs[i] stands for the Book property Custom(i + 1), found by reflection; for
                // example, Customs[2] checked with "X" sets book.Custom3 to "X".
                for (int i = 0; i < Customs.Length; i++)
                {
                    if (Customs[i].IsChecked)
                    {
                        typeof(Book).GetProperty("Custom" + (i + 1)).SetValue(book, Customs[i].Value);
                    }
                }
            }
            // Validation runs after every book was changed, and only the first error found is
            // shown.
            string error = Books.Select(ItemService.Validate).FirstOrDefault(e => e != null);
            if (error != null)
            {
                questionService.ShowError(error);
                // Every book is reverted, also those that passed, so none keeps a half-applied
                // edit.
                foreach (Book book in Books)
                {
                    itemService.Revert(book);
                }
                return false;
            }
            foreach (Book book in Books)
            {
                // Collections are replaced only after validation has passed, and Load runs on each
                // book before its collections are synced.
                itemService.Load(book);
                if (IsAuthors)
                {
                    // The same author list replaces each book's authors, then UpdateAuthors runs
                    // as it does after every author change.
                    ItemService.Sync(book.Authors, AuthorItems);
                    book.UpdateAuthors();
                }
                if (IsGenres)
                {
                    ItemService.Sync(book.Genres, GenreItems);
                }
                if (IsTags)
                {
                    ItemService.Sync(book.Tags, TagItems);
                }
                book.RefreshBookView();
            }
            // The result of the save decides whether OkCommand closes the window.
            return itemService.SaveChanges();
        }
    }
}
