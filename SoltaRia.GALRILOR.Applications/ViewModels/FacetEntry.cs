using System;
using System.Collections.ObjectModel;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// An entry of a facet pane (an author, a genre, a year ...): its books are those that pass
    /// its filter. In a tree, Parent is the entry above it and Children the entries shown below.
    /// </summary>
    public class FacetEntry
    {
        public FacetEntry(string name, object key, Func<Book, bool> filter)
        {
            Name = name ?? string.Empty;
            Key = key;
            Filter = filter;
        }

        public string Name { get; }

        /// <summary>
        /// What the entry stands for: the id of the author, the year, the date ...
        /// </summary>
        public object Key { get; }

        /// <summary>
        /// The number of the library's books that pass the filter.
        /// </summary>
        public int Count { get; internal set; }

        public string Caption => string.Format("{0} ({1})", Name, Count);

        public FacetEntry Parent { get; internal set; }

        public ObservableCollection<FacetEntry> Children { get; } = new ObservableCollection<FacetEntry>();

        public Func<Book, bool> Filter { get; }
    }
}
