using System;
using System.Collections.Generic;
using System.Waf.Applications;
using System.Waf.Foundation;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The authors, genres or tags of an editor: Add puts the ones picked in the library's list
    /// among them, Remove takes the selected one out.
    /// </summary>
    public class ItemPicker<T> : Model
    {
        private readonly Func<ICollection<T>> items;
        private T selectedItem;

        public ItemPicker(Func<ICollection<T>> items, Func<IList<T>> pick, Action changed = null)
        {
            this.items = items;
            AddCommand = new DelegateCommand(() =>
            {
                ItemService.AddTo(Items, pick());
                changed?.Invoke();
            });
            RemoveCommand = new DelegateCommand(() =>
            {
                Items.Remove(SelectedItem);
                changed?.Invoke();
            });
        }

        public ICollection<T> Items => items();

        public T SelectedItem
        {
            get { return selectedItem; }
            set { SetProperty(ref selectedItem, value); }
        }

        public ICommand AddCommand { get; }

        public ICommand RemoveCommand { get; }
    }
}
