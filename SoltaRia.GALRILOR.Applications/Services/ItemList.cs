using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The library's entries of one kind as a list window shows them: sorted by name, narrowed to
    /// the names that hold the filter text.
    /// </summary>
    public class ItemList<T> : Model where T : class, IItem
    {
        private readonly IEntityService entityService;
        private string filterText;

        public ItemList(IEntityService entityService)
        {
            this.entityService = entityService;
            Refresh();
        }

        public ObservableCollection<T> Items { get; } = new ObservableCollection<T>();

        public string FilterText
        {
            get { return filterText; }
            set
            {
                if (SetProperty(ref filterText, value))
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Reads the entries of the library again.
        /// </summary>
        public void Refresh()
        {
            Items.Clear();
            if (entityService.Entities == null)
            {
                return;
            }
            var items = entityService.Entities.Set<T>().AsEnumerable()
                .Where(i => string.IsNullOrEmpty(filterText) || (i.Name ?? string.Empty).IndexOf(filterText, StringComparison.CurrentCultureIgnoreCase) >= 0);
            foreach (T item in items.OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase))
            {
                Items.Add(item);
            }
        }
    }
}
