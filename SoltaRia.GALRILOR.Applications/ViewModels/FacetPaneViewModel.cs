using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// A facet pane: the entries of one facet of the open library with the number of books of
    /// each, narrowed by the filter box and sorted as the sort button says. The entry selected
    /// filters the book list; when another pane or the reset filter changes that filter, the
    /// selection is cleared.
    /// </summary>
    public abstract class FacetPaneViewModel : ViewModel
    {
        private readonly IEntityService entityService;
        private readonly SelectionService selectionService;
        private readonly IFacetPaneView paneView;
        private List<FacetEntry> entries = new List<FacetEntry>();
        private FacetEntry selectedEntry;
        private string filterText;
        private bool sortDescending;

        protected FacetPaneViewModel(IView view, IEntityService entityService, SelectionService selectionService, string title, int number)
            : base(view)
        {
            this.entityService = entityService;
            this.selectionService = selectionService;
            paneView = view as IFacetPaneView;
            Title = title;
            Number = number;
            selectionService.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(SelectionService.Filter) && selectedEntry != null && selectionService.Filter != selectedEntry.Filter)
                {
                    ClearSelection();
                }
            };
        }

        public string Title { get; }

        /// <summary>
        /// The place of the pane in the navigation pane, from 1.
        /// </summary>
        public int Number { get; }

        /// <summary>
        /// The entries shown: the roots of the tree, or all entries of a flat list.
        /// </summary>
        public ObservableCollection<FacetEntry> Items { get; } = new ObservableCollection<FacetEntry>();

        /// <summary>
        /// Every entry shown, roots and children, in the sort order.
        /// </summary>
        public IReadOnlyList<FacetEntry> ShownEntries { get; private set; } = new List<FacetEntry>();

        public string FilterText
        {
            get { return filterText; }
            set { if (SetProperty(ref filterText, value)) { UpdateItems(); } }
        }

        public bool SortDescending
        {
            get { return sortDescending; }
            set { if (SetProperty(ref sortDescending, value)) { UpdateItems(); } }
        }

        public FacetEntry SelectedEntry
        {
            get { return selectedEntry; }
            set
            {
                if (value == null)
                {
                    SetProperty(ref selectedEntry, null);
                }
                else
                {
                    ShowBooks(value);
                }
            }
        }

        protected SelectionService SelectionService => selectionService;

        /// <summary>
        /// Filters the book list to the books of the entry; false when there is no entry.
        /// </summary>
        public bool ShowBooks(FacetEntry entry)
        {
            if (entry == null)
            {
                return false;
            }
            SetProperty(ref selectedEntry, entry, nameof(SelectedEntry));
            selectionService.Filter = entry.Filter;
            return true;
        }

        /// <summary>
        /// Reads the entries and their numbers of books from the open library again.
        /// </summary>
        public void Refresh()
        {
            var entities = entityService.Entities;
            if (entities == null)
            {
                entries = new List<FacetEntry>();
            }
            else
            {
                var books = selectionService.ReadBooks().ToList();
                entries = ReadEntries(entities, books).ToList();
                foreach (var entry in entries)
                {
                    entry.Count = books.Count(entry.Filter);
                }
            }
            UpdateItems();
        }

        protected abstract IEnumerable<FacetEntry> ReadEntries(BookLibraryEntities entities, IList<Book> books);

        /// <summary>
        /// Sorts the entries by their keys (years, dates ...) instead of their names.
        /// </summary>
        protected bool SortByKey { get; set; }

        /// <summary>
        /// The letter a name is listed under: its first letter, or "#" for a digit or a sign.
        /// </summary>
        protected static string FirstLetter(string name)
        {
            return string.IsNullOrEmpty(name) || !char.IsLetter(name[0]) ? "#" : char.ToUpper(name[0]).ToString();
        }

        /// <summary>
        /// Shows the entries whose name holds the filter text, with the entries above them, in
        /// the sort order, and has the view show them again.
        /// </summary>
        private void UpdateItems()
        {
            var shown = new HashSet<FacetEntry>();
            foreach (var entry in entries.Where(e => string.IsNullOrEmpty(filterText) || e.Name.IndexOf(filterText, StringComparison.CurrentCultureIgnoreCase) >= 0))
            {
                for (var e = entry; e != null && shown.Add(e); e = e.Parent)
                {
                }
            }
            Func<FacetEntry, object> sortKey = e => SortByKey ? e.Key : e.Name;
            ShownEntries = (sortDescending ? entries.OrderByDescending(sortKey) : entries.OrderBy(sortKey)).Where(shown.Contains).ToList();

            SetProperty(ref selectedEntry, null, nameof(SelectedEntry));
            Items.Clear();
            foreach (var entry in ShownEntries)
            {
                entry.Children.Clear();
            }
            foreach (var entry in ShownEntries)
            {
                (entry.Parent == null ? Items : entry.Parent.Children).Add(entry);
            }
            paneView?.Refresh();
        }

        private void ClearSelection()
        {
            SetProperty(ref selectedEntry, null, nameof(SelectedEntry));
            paneView?.ClearSelection();
        }
    }
}
