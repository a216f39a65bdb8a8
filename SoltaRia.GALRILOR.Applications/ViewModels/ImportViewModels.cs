/*
 * Four dialogs that bring books into the library. ImportViewModel loads every book of another
 * library file with its related rows and narrows them with genre, publisher and series filters;
 * ImportGoogleLibraryViewModel reads a Google Books export; ImportTextFileViewModel parses
 * delimited text whose header row picks the book field of each column. These three only fill Books
 * and FilePath of the BookImportViewModel base they share. AddISBNViewModel instead builds books
 * from typed ISBNs and saves them through a BookImporter on the main library's entities.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Domain.Data;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// Import from another library file: its books, filtered by genre, publisher and series.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class ImportViewModel : BookImportViewModel<IImportView>, IDisposable
    {
        /// <summary>
        /// Context on the other library file. It stays open after Open so the loaded books keep a
        /// live context, and it is released by the next successful Open or by Dispose.
        /// </summary>
        private BookLibraryEntities library;
        private List<Book> libraryBooks = new List<Book>();
        /// <summary>
        /// Empty filters with no-op actions keep the three filter properties non-null before any
        /// file is opened; Open replaces all three.
        /// </summary>
        private NameFilter genreFilter = new NameFilter(new string[0], () => { });
        private NameFilter publisherFilter = new NameFilter(new string[0], () => { });
        private NameFilter seriesFilter = new NameFilter(new string[0], () => { });

        [ImportingConstructor]
        public ImportViewModel(IImportView view, IEntityService entityService, SelectionService selectionService, IQuestionService questionService)
            : base(view, entityService, selectionService, questionService)
        {
            // The dialog's answer goes straight to Open, which ignores a null or empty path.
            OpenCommand = new DelegateCommand(() => Open(QuestionService.OpenSDFFile(Properties.Resources.OpenLibrary)));
        }

        public ICommand OpenCommand { get; }

        public NameFilter GenreFilter
        {
            get { return genreFilter; }
            private set { SetProperty(ref genreFilter, value); }
        }

        public NameFilter PublisherFilter
        {
            get { return publisherFilter; }
            private set { SetProperty(ref publisherFilter, value); }
        }

        public NameFilter SeriesFilter
        {
            get { return seriesFilter; }
            private set { SetProperty(ref seriesFilter, value); }
        }

        /// <summary>
        /// Reads the books of the library file; a file that is no library is reported.
        /// </summary>
        public void Open(string path)
        {
            // With no path nothing changes: the current library, books and filters stay.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            try
            {
                // The new context is built before the old one is disposed, so if building it
                // throws, the previously opened library is still in place.
                var opened = new BookLibraryEntities(LibraryFile.GetConnectionString(path));
                library?.Dispose();
                library = opened;
                // Loads every book at once with its authors, genres, tags, publisher, series, full
                // record and files. Drive is named by a string path because it is reached through
                // the BookFiles collection. The list is kept in memory so Filter can run again
                // without a query.
                libraryBooks = library.Books.Include(b => b.Authors).Include(b => b.Genres).Include(b => b.Tags).Include(b => b.Publisher)
                    .Include(b => b.Series).Include(b => b.BookFull).Include("BookFiles.Drive").ToList();
            }
            catch (Exception e)
            {
                // Reports the innermost exception's message with the path; FilePath, the filters
                // and Books are left as they were.
                QuestionService.ShowError(string.Format(Properties.Resources.LibraryNotOpened, path, e.GetBaseException().Message));
                return;
            }
            FilePath = path;
            // Each filter takes the names found in the loaded books and is handed Filter as its
            // action; books without a publisher or series add no name.
            GenreFilter = new NameFilter(libraryBooks.SelectMany(b => b.Genres).Select(g => g.Name), Filter);
            PublisherFilter = new NameFilter(libraryBooks.Where(b => b.Publisher != null).Select(b => b.Publisher.Name), Filter);
            SeriesFilter = new NameFilter(libraryBooks.Where(b => b.Series != null).Select(b => b.Series.Name), Filter);
            // Runs the filters once so Books shows the new file's books at once.
            Filter();
        }

        public void Dispose()
        {
            library?.Dispose();
        }

        protected override void SelectAllInView()
        {
            ViewCore.SelectAll();
        }

        protected override void CloseView()
        {
            ViewCore.Close();
        }

        private void Filter()
        {
            // A book is kept only if all three filters match it. A book with no publisher or
            // series passes a one-element list holding null, so each filter decides whether such a
            // book matches.
            Books = libraryBooks.Where(b => GenreFilter.Matches(b.Genres.Select(g => g.Name)) && PublisherFilter.Matches(new[] { b.Publisher?.Name })
                && SeriesFilter.Matches(new[] { b.Series?.Name })).ToList();
        }
    }

    /// <summary>
    /// Import of a library exported from Google Books.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class ImportGoogleLibraryViewModel : BookImportViewModel<IImportGoogleLibraryView>
    {
        [ImportingConstructor]
        public ImportGoogleLibraryViewModel(IImportGoogleLibraryView view, IEntityService entityService, SelectionService selectionService, IQuestionService questionService)
            : base(view, entityService, selectionService, questionService)
        {
            // A null answer keeps the previous FilePath, and Load then reads that file again, or
            // does nothing if there was none.
            OpenCommand = new DelegateCommand(() => { FilePath = QuestionService.SelectXMLFile() ?? FilePath; Load(); });
            LoadCommand = new DelegateCommand(Load);
        }

        public ICommand OpenCommand { get; }

        public ICommand LoadCommand { get; }

        public void Load()
        {
            // Load may run with no file chosen yet, for example from LoadCommand; then nothing is
            // read.
            if (!string.IsNullOrEmpty(FilePath))
            {
                Read(() => Books = GoogleLibraryFile.Read(FilePath));
            }
        }

        protected override void SelectAllInView()
        {
            ViewCore.SelectAll();
        }

        protected override void CloseView()
        {
            ViewCore.Close();
        }
    }

    /// <summary>
    /// Import of a delimited text file whose first line names the fields (as the CSV and text
    /// exports write it), with the delimiter and the text qualifier chosen in the window.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class ImportTextFileViewModel : BookImportViewModel<IImportTextFileView>
    {
        /// <summary>
        /// Parsed rows of the file, the header row first; empty until a file has been read.
        /// </summary>
        private List<string[]> records = new List<string[]>();
        private DataView table;
        private string pattern;

        [ImportingConstructor]
        public ImportTextFileViewModel(IImportTextFileView view, IEntityService entityService, SelectionService selectionService, IQuestionService questionService)
            : base(view, entityService, selectionService, questionService)
        {
            OpenCommand = new DelegateCommand(() => { FilePath = QuestionService.OpenTXTCSVFile() ?? FilePath; Load(); });
        }

        public ICommand OpenCommand { get; }

        /// <summary>
        /// The rows of the file, for the window's grid.
        /// </summary>
        public DataView Table
        {
            get { return table; }
            private set { SetProperty(ref table, value); }
        }

        /// <summary>
        /// The fields the first line names.
        /// </summary>
        public string Pattern
        {
            get { return pattern; }
            private set { SetProperty(ref pattern, value); }
        }

        /// <summary>
        /// Reads the file again, with the delimiter now chosen.
        /// </summary>
        public void Load()
        {
            // Both a file and a delimiter are needed; a missing text qualifier is passed as an
            // empty string.
            string delimiter = ViewCore.GetDelimiter();
            if (string.IsNullOrEmpty(FilePath) || string.IsNullOrEmpty(delimiter))
            {
                return;
            }
            // Reads the whole file into memory and splits it with the chosen delimiter and
            // qualifier.
            Read(() => records = DelimitedText.Read(File.ReadAllText(FilePath), delimiter, ViewCore.GetTextQualifier() ?? string.Empty));
            // An empty parse result leaves the grid, pattern and books of the previous read
            // untouched.
            if (records.Count == 0)
            {
                return;
            }
            // Each header cell is mapped to a book column; a header BookColumns does not know maps
            // to null, so the list stays aligned with the fields of every row.
            var columns = records[0].Select(BookColumns.Find).ToList();
            Pattern = string.Join(", ", columns.Where(c => c != null).Select(c => c.Name));
            // The grid is still filled below even when no header is known; the error lists the
            // names that would be.
            if (columns.All(c => c == null))
            {
                QuestionService.ShowError(string.Format(Properties.Resources.NoKnownColumns, string.Join(", ", BookColumns.All.Select(c => c.Name))));
            }
            var data = new DataTable();
            foreach (string name in records[0])
            {
                // DataTable column names must be unique, so a repeated header is added with a null
                // name, for which DataTable generates a default name. Example: headers Title,
                // Author, Title give columns Title, Author and one generated name.
                data.Columns.Add(data.Columns.Contains(name) ? null : name);
            }
            foreach (string[] record in records.Skip(1))
            {
                // A row longer than the header is cut to the column count; a shorter row leaves
                // its remaining cells empty.
                data.Rows.Add(record.Take(data.Columns.Count).ToArray<object>());
            }
            Table = data.DefaultView;
            // Each data row becomes a book from (column, value) pairs. Zip stops at the shorter of
            // header and row, so missing trailing fields are not passed, and pairs for unknown
            // headers carry a null column.
            Books = records.Skip(1).Select(r => BookColumns.NewBook(columns.Zip(r, (c, v) => new KeyValuePair<BookColumn, string>(c, v)))).ToList();
        }

        protected override void SelectAllInView()
        {
        }

        protected override void CloseView()
        {
            ViewCore.Close();
        }
    }

    /// <summary>
    /// Adds a book for each valid ISBN of a list (one or more a line, or separated by commas or
    /// semicolons); the numbers that are no valid ISBN are reported.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class AddISBNViewModel : ModalDialogViewModel<IAddISBNView>
    {
        private readonly IEntityService entityService;
        private readonly SelectionService selectionService;
        private readonly IQuestionService questionService;

        [ImportingConstructor]
        public AddISBNViewModel(IAddISBNView view, IEntityService entityService, SelectionService selectionService, IQuestionService questionService) : base(view)
        {
            this.entityService = entityService;
            this.selectionService = selectionService;
            this.questionService = questionService;
            AddCommand = new DelegateCommand(Add);
        }

        public ICommand AddCommand { get; }

        public string ISBNs { get; set; }

        private void Add()
        {
            // One importer on the main library's entities collects all the books and saves them
            // together below.
            var importer = new BookImporter(entityService.Entities);
            var invalid = new List<string>();
            // Entries may be split by line breaks, commas or semicolons; blank and whitespace-only
            // entries are dropped. Example: "123, ;\n456" gives "123" and "456".
            foreach (string number in (ISBNs ?? string.Empty).Split(new[] { '\r', '\n', ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => n.Length > 0))
            {
                // The check runs on the entry reduced by ISBN.GetDigitFromString, while the title
                // keeps the entry as typed.
                string isbn = ISBN.GetDigitFromString(number);
                var book = new Book { Title = number };
                // ISBN-13 is tried first; an entry that passes neither check is listed as invalid
                // and no book is made for it.
                if (ISBN.CheckISBN13(isbn))
                {
                    book.ISBN13 = isbn;
                }
                else if (ISBN.CheckISBN10(isbn))
                {
                    book.ISBN10 = isbn;
                }
                else
                {
                    invalid.Add(number);
                    continue;
                }
                importer.Add(book);
            }
            // Save runs even when no entry was valid; the selection then reloads so the new books
            // show in the main list.
            importer.Save();
            selectionService.Reload();
            if (invalid.Count > 0)
            {
                // The invalid entries are shown as typed, joined with commas, after the valid ones
                // have been saved.
                questionService.ShowMessage(string.Format(Properties.Resources.InvalidISBNs, string.Join(", ", invalid)));
            }
            // The dialog closes in every case, with invalid entries or without.
            ViewCore.Close();
        }
    }
}
