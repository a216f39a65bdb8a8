/*
 * Navigation panes that split the library into facets: authors, genres, publishers, series, tags,
 * titles, years, file extensions, days added, drives and folders, fixed queries, ratings, and the
 * title letters of the main menu. Each pane overrides ReadEntries to turn the entities or the
 * loaded books into FacetEntry items. An item has a display name, a key and a predicate that
 * decides which books it selects. Setting an entry's Parent makes a tree, with the group or drive
 * above its children. Predicates capture only plain values such as a Guid, a string or a number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    // The twelve panes of the navigation pane, in its order, and the letters of the titles.

    [Export, Export(typeof(FacetPaneViewModel))]
    public class AuthorsPaneViewModel : FacetPaneViewModel
    {
        /// <summary>
        /// Grouping is on by default. Changing it calls Refresh, so the entries are read again with
        /// the new setting.
        /// </summary>
        private bool isGrouping = true;

        [ImportingConstructor]
        public AuthorsPaneViewModel(IAuthorsPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.AuthorsPane, 1)
        {
        }

        /// <summary>
        /// The authors, and the letters they are grouped under, from which the view builds its tree.
        /// </summary>
        public IReadOnlyList<FacetEntry> Authors => ShownEntries;

        /// <summary>
        /// Lists the authors under the first letters of their names.
        /// </summary>
        public bool IsGrouping
        {
            get { return isGrouping; }
            set { if (SetProperty(ref isGrouping, value)) { Refresh(); } }
        }

        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            // Holds one group entry per first letter, keyed by that letter, so each letter is
            // yielded only once.
            var letters = new Dictionary<string, FacetEntry>();
            foreach (Author author in entities.Authors.ToList())
            {
                Guid id = author.AuthorId;
                // The predicate captures the copied Guid and matches a book if any of its authors
                // has that id.
                var entry = new FacetEntry(author.Name, id, b => b.Authors.Any(a => a.AuthorId == id));
                if (isGrouping)
                {
                    string letter = FirstLetter(entry.Name);
                    if (!letters.TryGetValue(letter, out FacetEntry group))
                    {
                        // The group is yielded before the first author placed under it, so a
                        // parent always comes before its children. Its key is the letter string,
                        // while an author's key is a Guid.
                        letters[letter] = group = new FacetEntry(letter, letter, b => b.Authors.Any(a => FirstLetter(a.Name) == letter));
                        yield return group;
                    }
                    entry.Parent = group;
                }
                // As an iterator, this reads isGrouping when the entries are enumerated, not when
                // ReadEntries is called.
                yield return entry;
            }
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class GenresPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public GenresPaneViewModel(IGenresPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.GenresPane, 2)
        {
        }

        /// <summary>
        /// The genres at the top of the tree, each with the genres below it.
        /// </summary>
        public ICollection Facets => Items;

        /// <summary>
        /// A genre's books are those of the genre and of the genres below it.
        /// </summary>
        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            var genres = entities.Genres.ToList();
            var entries = new Dictionary<Guid, FacetEntry>();
            foreach (Genre genre in genres)
            {
                // Collects the genre and all genres below it. The loop repeats until a pass adds
                // no id. For A above B above C, starting at A, the set grows {A}, then {A,B}, then
                // {A,B,C}, and the next pass adds nothing, so the loop stops. Because the set can
                // only grow, it also stops if parents form a cycle.
                var ids = new HashSet<Guid> { genre.GenreId };
                for (int count = 0; count != ids.Count; )
                {
                    count = ids.Count;
                    ids.UnionWith(genres.Where(g => g.ParentGenreId != null && ids.Contains(g.ParentGenreId.Value)).Select(g => g.GenreId));
                }
                entries[genre.GenreId] = new FacetEntry(genre.Name, genre.GenreId, b => b.Genres.Any(g => ids.Contains(g.GenreId)));
            }
            // Parents are linked in a second pass, once every entry exists. A genre whose parent
            // id is not among the loaded genres stays at the top.
            foreach (Genre genre in genres.Where(g => g.ParentGenreId != null && entries.ContainsKey(g.ParentGenreId.Value)))
            {
                entries[genre.GenreId].Parent = entries[genre.ParentGenreId.Value];
            }
            return entries.Values;
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class PublishersPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public PublishersPaneViewModel(IPublishersPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.PublishersPane, 3)
        {
        }

        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            // ToList loads the publishers first, so the predicates run on books in memory and
            // compare PublisherId with the copied Guid. Series and tags follow the same pattern.
            return entities.Publishers.ToList().Select(p => { Guid id = p.PublisherId; return new FacetEntry(p.Name, id, b => b.PublisherId == id); });
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class SeriesPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public SeriesPaneViewModel(ISeriesPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.SeriesPane, 4)
        {
        }

        /// <summary>
        /// The book selected in the book list.
        /// </summary>
        public Book SelectedBook => SelectionService.SelectedBook;

        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            return entities.Series.ToList().Select(s => { Guid id = s.SeriesId; return new FacetEntry(s.Name, id, b => b.SeriesId == id); });
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class TagsPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public TagsPaneViewModel(ITagsPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.TagsPane, 5)
        {
        }

        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            return entities.Tags.ToList().Select(t => { Guid id = t.TagId; return new FacetEntry(t.Name, id, b => b.Tags.Any(x => x.TagId == id)); });
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class TitlesPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public TitlesPaneViewModel(ITitlesPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.TitlesPane, 6)
        {
        }

        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            // Titles come from the books passed in, not from the entities. Each distinct title is
            // both the name and the key, so two books with one title share one entry.
            return books.Select(b => b.Title).Distinct().Select(t => new FacetEntry(t, t, b => b.Title == t));
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class YearsPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public YearsPaneViewModel(IYearsPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.YearsPane, 7)
        {
            SortByKey = true;
        }

        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            // Books without a PublishDate fall under no year. A key is the year as an int, such as
            // 2019, not as text.
            return books.Where(b => b.PublishDate != null).Select(b => b.PublishDate.Value.Year).Distinct()
                .Select(y => new FacetEntry(y.ToString(), y, b => b.PublishDate?.Year == y));
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class ExtensionPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public ExtensionPaneViewModel(IExtensionPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.ExtensionsPane, 8)
        {
        }

        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            // Extensions are lower-cased, so ".PDF" and ".pdf" form one entry.
            return books.SelectMany(b => b.BookFiles).Select(f => Extension(f.Path)).Distinct()
                .Select(x => new FacetEntry(x, x, b => b.BookFiles.Any(f => Extension(f.Path) == x)));
        }

        private static string Extension(string path)
        {
            return Path.GetExtension(path ?? string.Empty).ToLowerInvariant();
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class HistoryPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public HistoryPaneViewModel(IHistoryPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.HistoryPane, 9)
        {
            SortByKey = true;
            SortDescending = true;
        }

        /// <summary>
        /// The day chosen in the calendar: selects the books added on that day.
        /// </summary>
        public DateTime? SelectedDate
        {
            // Null when nothing is selected or when the selected entry's key is not a DateTime.
            get { return SelectedEntry?.Key as DateTime?; }
            // The time is stripped to match the date keys. For a day with no books added, a new
            // entry whose predicate is always false is selected, so the book list shows nothing
            // for that day.
            set { SelectedEntry = value == null ? null : Items.FirstOrDefault(e => Equals(e.Key, value.Value.Date)) ?? new FacetEntry(value.Value.ToShortDateString(), value.Value.Date, b => false); }
        }

        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            return books.Where(b => b.DateAdd != null).Select(b => b.DateAdd.Value.Date).Distinct()
                .Select(d => new FacetEntry(d.ToShortDateString(), d, b => b.DateAdd?.Date == d));
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class LocationPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public LocationPaneViewModel(ILocationPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.LocationsPane, 10)
        {
        }

        /// <summary>
        /// The drives, each with the folders of the book files on it.
        /// </summary>
        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            var drives = entities.Drives.ToList().ToDictionary(d => d.DriveId, d =>
            {
                Guid id = d.DriveId;
                // A drive without a Name is shown by its Letter.
                return new FacetEntry(d.Name ?? d.Letter, id, b => b.BookFiles.Any(f => f.DriveId == id));
            });
            // Only files on a known drive are kept. Distinct compares the anonymous (DriveId,
            // Folder) pairs by value, so the same folder path on two drives gives two entries,
            // each under its own drive.
            var folders = books.SelectMany(b => b.BookFiles).Where(f => drives.ContainsKey(f.DriveId))
                .Select(f => new { f.DriveId, Folder = Folder(f.Path) }).Distinct()
                .Select(x => new FacetEntry(x.Folder, x.Folder, b => b.BookFiles.Any(f => f.DriveId == x.DriveId && Folder(f.Path) == x.Folder)) { Parent = drives[x.DriveId] });
            // ToList runs the folder query once, so its Parent links point into this drives
            // dictionary.
            return drives.Values.Concat(folders.ToList());
        }

        private static string Folder(string path)
        {
            string folder = Path.GetDirectoryName(path ?? string.Empty);
            // A file whose path has no folder part, such as "book.pdf", is listed under the
            // directory separator.
            return string.IsNullOrEmpty(folder) ? Path.DirectorySeparatorChar.ToString() : folder;
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class QueriesPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public QueriesPaneViewModel(IQueriesPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.QueriesPane, 11)
        {
            SortByKey = true;
        }

        /// <summary>
        /// The books added today, and those that miss what a catalogue entry should have.
        /// </summary>
        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            // The keys 1 to 6 are fixed, and sorting by key keeps the entries in this order.
            yield return new FacetEntry(Properties.Resources.NewBooks, 1, b => b.IsNew);
            yield return new FacetEntry(Properties.Resources.NoAuthors, 2, b => b.Authors.Count == 0);
            yield return new FacetEntry(Properties.Resources.NoGenres, 3, b => b.Genres.Count == 0);
            yield return new FacetEntry(Properties.Resources.NoPublisher, 4, b => b.PublisherId == null);
            yield return new FacetEntry(Properties.Resources.NoISBN, 5, b => string.IsNullOrEmpty(b.ISBN10) && string.IsNullOrEmpty(b.ISBN13));
            yield return new FacetEntry(Properties.Resources.NoFiles, 6, b => b.BookFiles.Count == 0);
        }
    }

    [Export, Export(typeof(FacetPaneViewModel))]
    public class RatingPaneViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public RatingPaneViewModel(IRatingPaneView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.RatingsPane, 12)
        {
            SortByKey = true;
            SortDescending = true;
        }

        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            // A missing rating counts as 0, so unrated books share the no-rating entry. A rating
            // of 3 is shown as three stars.
            return books.Select(b => b.Rating ?? 0).Distinct()
                .Select(r => new FacetEntry(r > 0 ? new string('\u2605', r) : Properties.Resources.NoRating, r, b => (b.Rating ?? 0) == r));
        }
    }

    /// <summary>
    /// The first letters of the library's titles (the main menu's letters).
    /// </summary>
    [Export]
    public class FilterViewModel : FacetPaneViewModel
    {
        [ImportingConstructor]
        public FilterViewModel(IFilterView view, IEntityService entityService, SelectionService selectionService)
            : base(view, entityService, selectionService, Properties.Resources.LettersPane, 0)
        {
        }

        /// <summary>
        /// Filters the book list to the titles that begin with the letter ("#": with a digit or a sign).
        /// </summary>
        public void SelectLetter(string letter)
        {
            // A letter with no entry still filters. A new entry is built for it, and the list then
            // shows no books.
            ShowBooks(Items.FirstOrDefault(e => Equals(e.Key, letter)) ?? Letter(letter));
        }

        protected override IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books)
        {
            return books.Select(b => FirstLetter(b.Title)).Distinct().Select(Letter);
        }

        private static FacetEntry Letter(string letter)
        {
            return new FacetEntry(letter, letter, b => FirstLetter(b.Title) == letter);
        }
    }
}
